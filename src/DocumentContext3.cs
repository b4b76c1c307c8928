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

    internal DocumentContext3(NativeSaveOptions options)
    {
        this.options = options;
        stateWriter = new ContentStateWriter(this);
        resources = new ResourceStore(this);
    }

    /// <summary>
    /// The save options.
    /// </summary>
    internal NativeSaveOptions rev()
    {
        return options;
    }

    /// <summary>
    /// The graphics state writer of the current page.
    /// </summary>
    internal ContentStateWriter rfd()
    {
        return stateWriter;
    }

    internal ResourceStore GetResources()
    {
        return resources;
    }

    /// <summary>
    /// True when the file follows PDF/A-1, which has no transparency: translucent colours are then
    /// blended with white instead of written with their alpha.
    /// </summary>
    internal bool rfe()
    {
        return IsEnabled();
    }

    /// <summary>
    /// True for the PDF/A-1 levels, which also ask for the extra font entries (the CID set).
    /// </summary>
    internal bool IsEnabled()
    {
        return options.rim() != PdfComplianceCore.Pdf15;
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
