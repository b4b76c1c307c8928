/// <summary>
/// Writes a whole node tree. WriteTree opens the document, writes the root recursively, has the
/// writer's context write what it holds, and closes the document. For each node, its serializer
/// writes the element's start, a container's children follow in index order, and the element is
/// then closed, so the nesting mirrors the tree.
/// </summary>
internal sealed class TreeWriter
{
    private CodecWriter writer;

    public TreeWriter(CodecWriter writer)
    {
        this.writer = writer;
    }

    public void WriteTree(ContentNode root)
    {
        writer.Output().StartDocument(StringTable.Lookup(-823215206));
        WriteNode(root);
        writer.Context().WriteAll(writer.Output());
        writer.Output().EndDocument();
    }

    public void WriteNode(ContentNode node)
    {
        writer.GetSerializer(node).Serialize(node, writer);
        ShapeContainer container = node as ShapeContainer;
        if (container != null)
        {
            WriteChildren(container);
        }
        writer.Output().EndElement();
    }

    private void WriteChildren(ShapeContainer container)
    {
        for (int index = 0; index < container.GetChildCount(); index++)
        {
            WriteNode(container[index]);
        }
    }
}
