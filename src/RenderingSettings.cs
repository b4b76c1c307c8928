/// <summary>
/// Rendering switches for form widgets. Decoration (widget borders and backgrounds) is on by
/// default.
/// </summary>
internal sealed class RenderingSettings
{
    private bool decorationEnabled = true;

    public bool IsDecorationEnabled()
    {
        return decorationEnabled;
    }
}
