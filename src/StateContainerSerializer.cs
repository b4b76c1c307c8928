/// <summary>
/// Serializes the root of a scene, a StateContainer holding the pages. The element has no
/// attributes of its own: the state object is not stored, and the children are nested by the tree
/// writer.
/// </summary>
internal sealed class StateContainerSerializer : ElementSerializer
{
    public StateContainerSerializer()
    {
    }

    protected override string ElementName()
    {
        return nameof(StateContainer);
    }

    public override bool CanHandle(ContentNode node)
    {
        return node is StateContainer;
    }

    protected override void WriteProperties(ContentNode node, CodecWriter writer)
    {
        // A StateContainer carries no value of its own that a reader could restore: the element
        // stands for the container, and its pages follow as child elements.
    }

    protected override ContentNode ReadProperties(ContentReader reader)
    {
        return new StateContainer();
    }
}
