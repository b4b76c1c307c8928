/// <summary>
/// Options used when appearances of form widgets are built.
/// </summary>
internal sealed class AppearanceOptions
{
    private readonly RenderingSettings renderingSettings = new RenderingSettings();

    public RenderingSettings GetRenderingSettings()
    {
        return renderingSettings;
    }
}
