/// <summary>
/// A Type 1 font known only from its metrics file: it has no program, so its glyphs are the ones
/// the metrics list, each with a width and no outline.
/// </summary>
internal sealed class LegacyMapStyle : FontSource
{
    internal LegacyMapStyle(FontFile4 rasterizer) : base(rasterizer)
    {
    }

    private SymbolStyle Metrics()
    {
        return (SymbolStyle)GetMetrics();
    }

    /// <summary>
    /// The font name the metrics give.
    /// </summary>
    public override string GetPostScriptName()
    {
        return Metrics().GetFirstText();
    }

    public override void SetVendor(string value)
    {
        Metrics().SetFirstText(value);
    }

    /// <summary>
    /// The family name the metrics give.
    /// </summary>
    public override string GetName()
    {
        return Metrics().GetThirdText();
    }

    public override void SetName(string value)
    {
        Metrics().SetThirdText(value);
    }

    /// <summary>
    /// The full name the metrics give.
    /// </summary>
    public override string GetDescription()
    {
        return Metrics().GetSecondText();
    }

    public override void SetDescription(string value)
    {
        Metrics().SetSecondText(value);
    }

    public override int GetGlyphCount()
    {
        return Metrics().GetGlyphNames().Count;
    }

    public override CodePoint[] GetAllGlyphs()
    {
        return Metrics().GetGlyphNames().ToArray();
    }

    /// <summary>
    /// An empty outline with the glyph's width, by name or by its place in the metrics; null for a
    /// glyph the metrics do not list.
    /// </summary>
    public override LayerItem GetGlyph(CodePoint glyph)
    {
        NamedToken token = glyph as NamedToken;
        CodePointRange range = glyph as CodePointRange;
        if (range != null)
        {
            int index = range.Value();
            token = index >= 0 && index < GetGlyphCount() ? Metrics().GetGlyphNames()[index] : null;
        }
        if (token == null)
        {
            return base.GetGlyph(glyph);
        }
        if (!Metrics().HasGlyph(token))
        {
            return null;
        }
        LayerItem result = new LayerItem();
        result.SetOffsetXValue(Metrics().GetWidth(token));
        return result;
    }
}
