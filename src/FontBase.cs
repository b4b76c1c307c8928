/// <summary>
/// What every font gives about itself: its kind, names and style, its glyphs and the objects that
/// load, map and measure them.
/// </summary>
internal abstract class FontBase
{
    public abstract FontKind GetFontKind();

    public abstract string GetName();

    public abstract string GetDescription();

    public abstract CultureRegistry GetCultureName();

    public abstract CultureRegistry GetCultureDescription();

    public abstract FontStyleFlags GetStyleFlags();

    /// <summary>
    /// Total number of glyphs in the font.
    /// </summary>
    public abstract int GetGlyphCount();

    public abstract IGlyphLoader GetGlyphLoader();

    /// <summary>
    /// Maps characters to the font's glyphs and back.
    /// </summary>
    public abstract CharMapBase2 GetCharMap();

    public abstract RenderMode GetRenderMode();

    /// <summary>
    /// The description of the font's source the font was loaded from.
    /// </summary>
    public abstract FontFile4 GetRasterizer();

    public abstract IMetricsProvider GetMetrics();

    /// <summary>
    /// Every glyph of the font, in glyph order.
    /// </summary>
    public abstract CodePoint[] GetAllGlyphs();
}
