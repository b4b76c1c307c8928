/// <summary>
/// Writes one kind of scene node as an element of a scene document and builds it back. The
/// element is named by ElementName; its attributes and property elements are written by
/// WriteProperties and read by ReadProperties. Serialize opens the element and leaves it open, so
/// that the tree writer can nest the node's children in it and close it.
/// </summary>
internal abstract class ElementSerializer
{
    protected abstract string ElementName();

    public abstract bool CanHandle(ContentNode node);

    protected abstract void WriteProperties(ContentNode node, CodecWriter writer);

    /// <summary>
    /// Builds the node from the attributes of the element being closed; null when required ones
    /// are missing.
    /// </summary>
    protected abstract ContentNode ReadProperties(ContentReader reader);

    public bool HasElementName(string name)
    {
        return ElementName() == name;
    }

    public void Serialize(ContentNode node, CodecWriter writer)
    {
        writer.Output().StartElement(ElementName());
        WriteProperties(node, writer);
    }

    public ContentNode Build(ContentReader reader)
    {
        return ReadProperties(reader);
    }
}
