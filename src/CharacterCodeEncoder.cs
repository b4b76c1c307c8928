using System.Collections.Generic;
using System.IO;

/// <summary>
/// Gives each character of a font the code a written document refers to it by, records the glyphs
/// used, and writes the font for them: a subset of its glyphs renumbered in order of first use (code
/// 0 stays the missing glyph), or the whole font, where codes are the font's own glyph indices.
/// Characters that share a glyph share its code.
/// A glyph is known by its index in the font when the face was read from its file. A face whose
/// metrics came from the framework knows no glyph indices: its glyphs are known by the character
/// they were measured for, they are numbered in order of first use in both modes, their outlines
/// are drawn by the framework, and its file is written whole.
/// </summary>
internal sealed class CharacterCodeEncoder
{
    private readonly FontMetrics2 font;
    private readonly bool wholeFont;
    private readonly bool missingAsZero;
    private readonly bool indexed;
    /// <summary>
    /// Character to code.
    /// </summary>
    private readonly SortedList<int, int> codes = new SortedList<int, int>();
    /// <summary>
    /// Glyph (index in the font, or character for a face without indices) to code.
    /// </summary>
    private readonly SortedList<int, int> glyphCodes = new SortedList<int, int>();
    private int nextCode = 1;

    public CharacterCodeEncoder(FontMetrics2 font, bool wholeFont) : this(font, wholeFont, false)
    {
    }

    /// <summary>
    /// missingAsZero: a character the font has no glyph for gets code 0, the missing glyph;
    /// otherwise it gets no code (-1).
    /// </summary>
    public CharacterCodeEncoder(FontMetrics2 font, bool wholeFont, bool missingAsZero)
    {
        this.font = font;
        this.wholeFont = wholeFont;
        this.missingAsZero = missingAsZero;
        indexed = font.GetGlyphSet() != null;
        if (indexed && !wholeFont)
        {
            // The missing glyph is always the subset's first.
            glyphCodes.Add(0, 0);
        }
    }

    /// <summary>
    /// The code of the character, recorded for output: 0 or -1 (see the constructor) when the font
    /// has no glyph for it.
    /// </summary>
    public int EncodeCharacter(char character)
    {
        int code;
        if (codes.TryGetValue(character, out code))
        {
            return code;
        }
        GlyphMetrics2 glyph = font.GetCharMap()[character];
        if (glyph == null)
        {
            if (!missingAsZero)
            {
                return -1;
            }
            codes.Add(character, 0);
            return 0;
        }
        return Record(character, glyph);
    }

    /// <summary>
    /// The code of the character, recorded for output; a character the font has no glyph for takes
    /// the font's fallback glyph, so every character gets an outline.
    /// </summary>
    public int GetGlyphIndex(char character)
    {
        int code;
        if (codes.TryGetValue(character, out code))
        {
            return code;
        }
        return Record(character, font.GetCharMap().GetGlyph(character));
    }

    /// <summary>
    /// The code of a character recorded before; throws for one that was not.
    /// </summary>
    public int GetUnicodeAt(char character)
    {
        return codes[character];
    }

    private int Record(char character, GlyphMetrics2 glyph)
    {
        int key = indexed ? glyph.Width() : glyph.Character();
        int code;
        if (!glyphCodes.TryGetValue(key, out code))
        {
            code = indexed && wholeFont ? key : nextCode++;
            glyphCodes.Add(key, code);
        }
        codes.Add(character, code);
        return code;
    }

    /// <summary>
    /// The recorded characters with their codes, in character order.
    /// </summary>
    public SortedList<int, int> rwq()
    {
        return codes;
    }

    /// <summary>
    /// The outline of every recorded glyph under its code: read from the font file for a face that
    /// was read from it, drawn by the framework otherwise.
    /// </summary>
    public IDictionary<int, GlyphFactory> GetGlyphs()
    {
        if (indexed)
        {
            Dictionary<int, GlyphFactory> glyphs = new TrueTypeFont().MapGlyphs(font, glyphCodes, 0);
            foreach (GlyphFactory glyph in glyphs.Values)
            {
                glyph.SetUnitsPerEm(font.GetHeight());
            }
            return glyphs;
        }
        Dictionary<int, GlyphFactory> drawn = new Dictionary<int, GlyphFactory>();
        foreach (KeyValuePair<int, int> pair in glyphCodes)
        {
            drawn[pair.Value] = new GlyphFactory((char)pair.Key, font);
        }
        return drawn;
    }

    /// <summary>
    /// Writes the font file: the recorded glyphs only, or the whole font when wholeFile is set or
    /// the face knows no glyph indices to choose them by. includeTables adds the character map and
    /// the glyph names to a subset.
    /// </summary>
    public void WriteFont(Stream output, bool includeTables, bool wholeFile)
    {
        new TrueTypeFont().WriteSubset(font, codes, glyphCodes, output, includeTables, wholeFile || !indexed);
    }
}
