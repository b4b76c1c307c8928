/// <summary>
/// The complex-script font of a run; adds nothing to the base behaviour.
/// </summary>
internal sealed class ComplexScriptRunFont : ContentHandlerBase
{
    public ComplexScriptRunFont()
    {
    }
}
