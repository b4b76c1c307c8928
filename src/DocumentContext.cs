using System.Drawing;

/// <summary>
/// The flow of a document into pages: the queue of items still to place, the splitter that places
/// them, and the page size and margins each new container gets.
/// </summary>
internal sealed class DocumentContext
{
    private readonly SizeF pageSize;
    private readonly Insets pageMargins;
    private readonly TileSplitter splitter;
    private readonly CommandQueue queue;
    private readonly LayerFactory layerFactory;

    public DocumentContext(SizeF pageSize, Insets pageMargins)
    {
        this.pageSize = pageSize;
        this.pageMargins = pageMargins;
        this.splitter = new TileSplitter();
        this.splitter.SetContext(this);
        this.queue = new CommandQueue(this);
        this.layerFactory = new LayerFactory(this);
    }

    /// <summary>
    /// A new empty page-sized container.
    /// </summary>
    public Container CreatePageContainer()
    {
        return new Container(pageSize, pageMargins, this);
    }

    public TileSplitter GetSplitter()
    {
        return splitter;
    }

    /// <summary>
    /// The items still to place.
    /// </summary>
    public CommandQueue GetQueue()
    {
        return queue;
    }

    public LayerFactory GetLayerFactory()
    {
        return layerFactory;
    }
}
