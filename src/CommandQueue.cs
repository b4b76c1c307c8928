/// <summary>
/// Holds elements in arrival order and fills one page container per ReadNextCommand call from the
/// front of the queue. An element the splitter does not accept stays queued, so the next call
/// starts with it.
/// </summary>
internal sealed class CommandQueue
{
    protected DocumentContext source;
    protected System.Collections.Generic.Queue<Element2> pending = new System.Collections.Generic.Queue<Element2>();
    public CommandQueue(DocumentContext context)
    {
        this.source = context;
    }
    public bool IsEmpty()
    {
        return this.pending.Count == 0;
    }
    public void Enqueue(Element2 element)
    {
        this.pending.Enqueue(element);
    }
    public Element2 Dequeue()
    {
        return this.pending.Dequeue();
    }
    public Container ReadNextCommand()
    {
        Container container = this.source.CreatePageContainer();
        TileSplitter splitter = this.source.GetSplitter();
        while (this.pending.Count > 0 && splitter.TrySplit(container, this.pending.Peek()))
        {
            this.Dequeue();
        }
        // An EndMarker left at the front after filling is consumed here, so it is not offered to
        // the next container.
        if (this.pending.Count > 0 && this.pending.Peek() is EndMarker)
        {
            this.Dequeue();
        }
        // Returns null when the container's cvl() value is zero or below.
        if (((Cell)container).cvl() <= 0)
        {
            return null;
        }
        return container;
    }
}
