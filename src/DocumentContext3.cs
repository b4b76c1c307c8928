using Aspose.Rendering.Pdf;

/// <summary>
/// State shared by the objects of one PDF file: the save options, the object numbers, the
/// resources and the graphics state of the page being written.
/// </summary>
internal sealed class DocumentContext3
{
    private readonly NativeSaveOptions options;
    private readonly ContentStateWriter stateWriter;
    private readonly ResourceStore resources;
    private int lastNumber;
    private System.Drawing.SizeF pageSize;

    internal DocumentContext3(NativeSaveOptions options)
    {
        this.options = options;
        stateWriter = new ContentStateWriter(this);
        resources = new ResourceStore(this);
    }

    /// <summary>
    /// The save options.
    /// </summary>
    internal NativeSaveOptions GetSaveOptions()
    {
        return options;
    }

    /// <summary>
    /// The graphics state writer of the current page.
    /// </summary>
    internal ContentStateWriter GetStateWriter()
    {
        return stateWriter;
    }

    internal ResourceStore GetResources()
    {
        return resources;
    }

    /// <summary>
    /// True for the PDF/A-1 levels, which ask for an output intent, metadata and the font's CID
    /// set, and have no transparency (translucent colours are blended with white instead).
    /// </summary>
    internal bool IsEnabled()
    {
        return options.GetCompliance() != PdfComplianceCore.Pdf15;
    }

    /// <summary>
    /// Size in points of the page being written.
    /// </summary>
    internal System.Drawing.SizeF GetPageSize()
    {
        return pageSize;
    }

    internal void SetPageSize(System.Drawing.SizeF value)
    {
        pageSize = value;
    }

    /// <summary>
    /// Takes the next object number for an object of the file.
    /// </summary>
    internal int AllocateNumber()
    {
        return ++lastNumber;
    }

    /// <summary>
    /// The highest object number given out.
    /// </summary>
    internal int GetLastNumber()
    {
        return lastNumber;
    }
}
