using Aspose.Xps.XpsModel;

/// <summary>
/// The elements of one property of an element (a fill, a clip, a transform ...), visited as a
/// property element named by the tag name. The visitor decides whether the items are entered,
/// since a property already written as an attribute is not written again.
/// </summary>
internal sealed class ElementCollection<T> : XpsList<T> where T : XpsElement
{
    private readonly string tagName;

    internal ElementCollection(string tagName, params T[] items)
    {
        this.tagName = tagName;
        foreach (T item in items)
        {
            if (item != null)
                Add(item);
        }
    }

    internal string GetTagName()
    {
        return tagName;
    }

    /// <summary>
    /// Visits the items between the enter and exit hooks; a false enter skips both the items and
    /// the exit hook.
    /// </summary>
    internal void Accept(XpsModelVisitor visitor)
    {
        if (Count == 0 || !visitor.VisitEnterList(this))
            return;
        foreach (T item in this)
            item.Accept(visitor);
        visitor.VisitExitList(this);
    }
}
