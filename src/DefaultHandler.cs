/// <summary>
/// A concrete HandlerBase with no members of its own; all behavior comes from the base.
/// </summary>
internal sealed class DefaultHandler : HandlerBase
{
    public DefaultHandler()
    {
    }
}
