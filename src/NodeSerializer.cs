/*
 * Base for serializers of positioned shapes. WriteProperties writes the common attributes in a
 * fixed order, then the subclass body, an optional fill element, the location and the subclass
 * trailer. ReadProperties creates the shape through CreateNode, applies each common attribute only
 * when it is present, reads the fill and then hands over to the subclass ReadBody.
 */
using System.Drawing;

internal abstract class NodeSerializer : ElementSerializer
{
    protected abstract void WriteBody(PositionedShape shape, CodecWriter writer);

    protected abstract void WriteTrailer(PositionedShape shape, CodecWriter writer);

    protected abstract void ReadBody(PositionedShape shape, ContentReader reader);

    protected abstract PositionedShape CreateNode();

    /// <summary>
    /// The node must be a PositionedShape; the as cast leaves shape null for any other type.
    /// </summary>
    protected override void WriteProperties(ContentNode node, CodecWriter writer)
    {
        PositionedShape shape = node as PositionedShape;
        writer.Output().WriteAttribute(StringTable.Lookup(-823221411), shape.Label());
        writer.Output().Write(StringTable.Lookup(-823214565), shape.IsVisible());
        writer.Output().WriteAttribute(StringTable.Lookup(-823214581), shape.Text());
        writer.Output().Write(StringTable.Lookup(-823214530), shape.HasFill());
        writer.Output().Write(StringTable.Lookup(-823214550), shape.Rotation());

        this.WriteBody(shape, writer);
        // The fill element is written only when HasFill is true and a fill object exists. The fill
        // and its children are wrapped in an extra element.
        if (shape.HasFill() && shape.Fill() != null)
        {
            writer.Output().StartElement(StringTable.Lookup(-823214380));
            this.WriteChild(shape.Fill(), writer);
            writer.Output().EndElement();
        }
        writer.Output().Write(StringTable.Lookup(-823216104), shape.Location());
        this.WriteTrailer(shape, writer);
    }

    /// <summary>
    /// The node's serializer writes the element's start, a container's children follow recursively
    /// in index order, and then the element is closed. This is the same pattern
    /// TreeWriter.WriteNode uses.
    /// </summary>
    private void WriteChild(ContentNode node, CodecWriter writer)
    {
        writer.GetSerializer(node).Serialize(node, writer);
        ShapeContainer container = node as ShapeContainer;
        if (container != null)
        {
            this.WriteChildren(container, writer);
        }
        writer.Output().EndElement();
    }

    private void WriteChildren(ShapeContainer container, CodecWriter writer)
    {
        for (int index = 0; index < container.GetChildCount(); index++)
        {
            this.WriteChild(container[index], writer);
        }
    }

    /// <summary>
    /// The fill is set only when the named entry exists and has children. The content is cast with
    /// as, so content that is not an AppearanceStream sets a null fill.
    /// </summary>
    internal void ReadChildNode(PositionedShape shape, ContentReader reader)
    {
        AttributeValue value;
        if (reader.TryGetPage(StringTable.Lookup(-823214380), out value) && value.HasChildren())
        {
            shape.Fill(value.GetContent() as AppearanceStream);
        }
    }

    /// <summary>
    /// Attributes that are missing leave CreateNode's defaults in place. The fill is read before
    /// ReadBody, so subclass code can already see it.
    /// </summary>
    protected override ContentNode ReadProperties(ContentReader reader)
    {
        PositionedShape shape = this.CreateNode();
        string label;
        if (reader.TryGetString(StringTable.Lookup(-823221411), out label))
        {
            shape.Label(label);
        }
        bool visible;
        if (reader.TryGetBool(StringTable.Lookup(-823214565), out visible))
        {
            shape.IsVisible(visible);
        }
        string text;
        if (reader.TryGetString(StringTable.Lookup(-823214581), out text))
        {
            shape.Text(text);
        }
        float rotation;
        if (reader.TryGetFloat(StringTable.Lookup(-823214550), out rotation))
        {
            shape.Rotation(rotation);
        }
        PointF location;
        if (reader.TryGetPointF(StringTable.Lookup(-823216104), out location))
        {
            shape.Location(location);
        }
        this.ReadChildNode(shape, reader);
        this.ReadBody(shape, reader);
        return shape;
    }
}
