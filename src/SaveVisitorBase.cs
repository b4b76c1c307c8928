using Aspose.Xps;

/// <summary>
/// Base of the visitors that put a whole document out: BeginSave, then every page of every
/// document rendered in order, then EndSave and FinishSave; Cleanup runs last even when a step
/// throws. Without doc-info, only the first pages up to the page limit are rendered.
/// </summary>
internal abstract class SaveVisitorBase : XpsModelVisitor
{
    private const int PageLimit = 4;

    internal SaveVisitorBase(XpsDocument document, SaveOptions saveOptions) : base(document)
    {
    }

    /// <summary>
    /// The context of the document put out.
    /// </summary>
    internal DocumentContext2 cfv()
    {
        return document.GetContext();
    }

    internal abstract void BeginSave();

    internal abstract void EndSave();

    internal abstract void FinishSave();

    internal abstract void Cleanup();

    internal void ExecuteProcess()
    {
        try
        {
            BeginSave();
            RenderPages();
            EndSave();
            FinishSave();
        }
        finally
        {
            Cleanup();
        }
    }

    /// <summary>
    /// Selects each page in turn and renders it, with the document and the page numbered for the
    /// save as the structure was written: documents from 1, pages from 1 across the package.
    /// </summary>
    private void RenderPages()
    {
        int pageNumber = 0;
        for (int documentIndex = 0; documentIndex < document.DocumentCount; documentIndex++)
        {
            document.SelectActiveDocument(documentIndex + 1);
            DocumentEntry entry = cfv().GetCurrentDocument().Value;
            cfv().DocumentEntry(new System.Collections.Generic.KeyValuePair<int, DocumentEntry>(documentIndex + 1, entry));
            for (int pageIndex = 0; pageIndex < entry.GetPages().Count; pageIndex++)
            {
                if (!cfv().IsDocInfoInited() && pageNumber >= PageLimit)
                {
                    return;
                }

                document.SelectActivePage(pageIndex + 1);
                PageDocument page = cfv().GetCurrentPage().Value;
                cfv().PageEntry(new System.Collections.Generic.KeyValuePair<int, PageDocument>(++pageNumber, page));
                page.Render(this);
            }
        }
    }
}
