/// <summary>
/// The symbol font of a run; adds nothing to the base behaviour.
/// </summary>
internal sealed class RunSymbolFont : ContentHandlerBase
{
    public RunSymbolFont()
    {
    }
}
