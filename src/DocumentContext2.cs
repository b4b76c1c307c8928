using System.Collections.Generic;
using System.Xml;
using Aspose.Xps.XpsMetadata;
using Aspose.Xps.XpsModel;

/// <summary>
/// What the parts of one document share: the package, the selected document and page, the print
/// tickets of the structure nodes, the outline, the file resources by content hash, the part
/// names written so far, and the position of a save in progress.
/// </summary>
internal sealed class DocumentContext2
{
    /// <summary>
    /// Without doc-info, only this many pages are put out.
    /// </summary>
    private const int PageLimit = 4;

    private readonly PackageSource package;
    private readonly Dictionary<PageBase, PrintTicket> printTickets = new Dictionary<PageBase, PrintTicket>();
    private readonly Dictionary<DocumentEntry, IList<OutlineEntry>> outlineEntries = new Dictionary<DocumentEntry, IList<OutlineEntry>>();
    private readonly Dictionary<string, XpsFileResource> fileResources = new Dictionary<string, XpsFileResource>();
    private readonly Dictionary<string, string> names = new Dictionary<string, string>();
    private readonly List<PageDocument> registeredPages = new List<PageDocument>();
    private readonly XmlNamespaceManager nsManager = new XmlNamespaceManager(new System.Xml.NameTable());
    private KeyValuePair<int, DocumentEntry> currentDocument;
    private KeyValuePair<int, PageDocument> currentPage;
    private KeyValuePair<int, DocumentEntry> savedDocument;
    private KeyValuePair<int, PageDocument> savedPage;
    private int activeIndex;
    private bool docInfoInited;

    internal DocumentContext2(PackageSource package)
    {
        this.package = package;
    }

    internal XmlNamespaceManager NsManager
    {
        get { return nsManager; }
    }

    internal KeyValuePair<int, DocumentEntry> GetCurrentDocument()
    {
        return currentDocument;
    }

    internal void SetCurrentDocument(KeyValuePair<int, DocumentEntry> value)
    {
        currentDocument = value;
    }

    /// <summary>
    /// The selected page, by its 1-based number in the selected document.
    /// </summary>
    internal KeyValuePair<int, PageDocument> GetCurrentPage()
    {
        return currentPage;
    }

    internal void SetCurrentPage(KeyValuePair<int, PageDocument> value)
    {
        currentPage = value;
    }

    /// <summary>
    /// The 1-based number of the document or page a selection, insertion or removal is about.
    /// </summary>
    internal void SetActiveIndex(int index)
    {
        activeIndex = index;
    }

    /// <summary>
    /// The ticket of the structure node, or null when it has none.
    /// </summary>
    internal PrintTicket GetPrintTicket(PageBase node)
    {
        PrintTicket ticket;
        return printTickets.TryGetValue(node, out ticket) ? ticket : null;
    }

    internal void SetPrintTicket(PageBase node, PrintTicket ticket)
    {
        printTickets[node] = ticket;
    }

    internal Dictionary<DocumentEntry, IList<OutlineEntry>> GetOutlineEntries()
    {
        return outlineEntries;
    }

    /// <summary>
    /// The file resource stored under the content hash, or null.
    /// </summary>
    internal XpsFileResource GetFileResource(string hash)
    {
        XpsFileResource resource;
        return fileResources.TryGetValue(hash, out resource) ? resource : null;
    }

    internal void AddFileResource(string hash, XpsFileResource resource)
    {
        fileResources[hash] = resource;
    }

    /// <summary>
    /// The named part of the package, or null.
    /// </summary>
    internal TicketOptions GetPackagePart(string name)
    {
        return package.GetPackagePart(name);
    }

    /// <summary>
    /// Records a part name as known under itself.
    /// </summary>
    internal void Register(string name)
    {
        Register(name, name);
    }

    /// <summary>
    /// Records the part name written for the key.
    /// </summary>
    internal void Register(string key, string name)
    {
        names[key] = name;
    }

    /// <summary>
    /// The part name recorded for the key, or null.
    /// </summary>
    internal string ResolveName(string key)
    {
        string name;
        return names.TryGetValue(key, out name) ? name : null;
    }

    /// <summary>
    /// Registers the selected page with all its elements in the group of its element registry,
    /// for the page writer to find; ClearRegisteredPages forgets these registrations.
    /// </summary>
    internal void RegisterCurrentPage(ElementOptions group)
    {
        PageDocument page = currentPage.Value;
        page.RegisterElementScoped(page.Page(), group, true);
        if (!registeredPages.Contains(page))
        {
            registeredPages.Add(page);
        }
    }

    /// <summary>
    /// Ends a save: empties the content and resource groups of the pages registered with RegisterCurrentPage.
    /// </summary>
    internal void ClearRegisteredPages()
    {
        foreach (PageDocument page in registeredPages)
        {
            page.ElementRegistry().Clear(ElementOptions.Content);
            page.ElementRegistry().Clear(ElementOptions.Resources);
        }

        registeredPages.Clear();
    }

    /// <summary>
    /// Starts a save: forgets the part names recorded and the position of an earlier save.
    /// </summary>
    internal void ixf()
    {
        names.Clear();
        savedDocument = new KeyValuePair<int, DocumentEntry>();
        savedPage = new KeyValuePair<int, PageDocument>();
    }

    /// <summary>
    /// The document being saved, by its 1-based number.
    /// </summary>
    internal KeyValuePair<int, DocumentEntry> DocumentEntry()
    {
        return savedDocument;
    }

    internal void DocumentEntry(KeyValuePair<int, DocumentEntry> value)
    {
        savedDocument = value;
    }

    /// <summary>
    /// The page being saved, by its 1-based number in the package.
    /// </summary>
    internal KeyValuePair<int, PageDocument> PageEntry()
    {
        return savedPage;
    }

    internal void PageEntry(KeyValuePair<int, PageDocument> value)
    {
        savedPage = value;
    }

    /// <summary>
    /// True once the save has put out as many pages as it may: without doc-info, the page limit.
    /// </summary>
    internal bool rbk()
    {
        return !docInfoInited && savedPage.Key >= PageLimit;
    }

    /// <summary>
    /// Doc-info counts as set up only once EndDocInfoInit has run after this.
    /// </summary>
    internal void BeginDocInfoInit()
    {
        docInfoInited = false;
    }

    internal void EndDocInfoInit()
    {
        docInfoInited = true;
    }

    internal bool IsDocInfoInited()
    {
        return docInfoInited;
    }
}
