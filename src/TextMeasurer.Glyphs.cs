/// <summary>
/// Glyph measuring of a text run: maps every character of the run to a glyph of the run's font,
/// so the encoder returned by GetResult holds the glyphs the outline renderer needs. A measurer
/// built this way has no GDI+ surface.
/// </summary>
internal sealed partial class TextMeasurer
{
    private readonly TextBlock2 block;
    private CharacterCodeEncoder result;

    public TextMeasurer(TextBlock2 block)
    {
        this.block = block;
    }

    public void Execute()
    {
        CharacterCodeEncoder encoder = new CharacterCodeEncoder(block.GetContainer().GetMetrics(), false);
        foreach (char c in block.GetText())
        {
            encoder.GetGlyphIndex(c);
        }
        result = encoder;
    }

    public CharacterCodeEncoder GetResult()
    {
        return result;
    }
}
