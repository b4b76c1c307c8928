/// <summary>
/// Walks the characters of a text run. A run with a glyph layout hands each character to
/// DrawCharacterAt with its glyph position (the character index, or -1 past the end of the
/// layout); a run without one hands each character to AdvanceCharacter.
/// </summary>
internal abstract class TextRendererBase
{
    private readonly TextBlock2 text;

    protected TextRendererBase(TextBlock2 text)
    {
        this.text = text;
    }

    protected string GetText()
    {
        return text.GetText();
    }

    protected ImageData2 GetGlyphLayout()
    {
        return text.GetEffect();
    }

    public void Execute()
    {
        string chars = GetText();
        if (string.IsNullOrEmpty(chars))
        {
            return;
        }
        bool hasLayout = text.HasEffect();
        for (int index = 0; index < chars.Length; index++)
        {
            if (hasLayout)
            {
                DrawCharacterAt(index, index < GetGlyphLayout().GetPathCodecs().Length ? index : -1);
            }
            else
            {
                AdvanceCharacter(index);
            }
        }
    }

    protected abstract void DrawCharacterAt(int index, int glyphIndex);

    protected abstract void AdvanceCharacter(int index);
}
