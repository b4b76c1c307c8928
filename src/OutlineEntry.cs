using Aspose.Xps.XpsModel;

/// <summary>
/// An entry of a document's outline: its text, its level in the outline and the target it leads
/// to.
/// </summary>
internal sealed class OutlineEntry : XpsElement
{
    private readonly string description;
    private readonly int outlineLevel;
    private readonly XpsHyperlinkTarget target;

    internal OutlineEntry(string description, int outlineLevel, XpsHyperlinkTarget target) : base(null)
    {
        this.description = description;
        this.outlineLevel = outlineLevel;
        this.target = target;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal int GetOutlineLevel()
    {
        return outlineLevel;
    }

    internal XpsHyperlinkTarget GetTarget()
    {
        return target;
    }

    internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
    {
        OutlineEntry copy = new OutlineEntry(description, outlineLevel, target);
        copy.Context = package;
        return copy;
    }
}
