/// <summary>
/// Options used when appearances of form widgets are built.
/// </summary>
internal sealed class AppearanceOptions
{
    private readonly RenderingSettings renderingSettings = new RenderingSettings();

    /// <summary>
    /// Fonts are written as subsets of the glyphs used unless this is set.
    /// </summary>
    private bool wholeFonts;

    public RenderingSettings GetRenderingSettings()
    {
        return renderingSettings;
    }

    /// <summary>
    /// Whether fonts are written whole rather than as subsets.
    /// </summary>
    public bool GetWholeFonts()
    {
        return wholeFonts;
    }
}
