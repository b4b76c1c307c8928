using System;
using System.Collections.Generic;

/// <summary>
/// 	Represents a character to glyph index mapping.
/// </summary>
internal sealed class GlyphMap
{
    /// <summary>
    /// 	Collection of characters and thier mapping.
    /// </summary>
    private readonly Dictionary<char, GlyphMetrics2> glyphs =
        new Dictionary<char, GlyphMetrics2>();

    private GlyphMetrics2 defaultGlyph;

    private bool substituteChars;

    public GlyphMap(bool substituteChars)
    {
        this.substituteChars = substituteChars;
    }

    /// <summary> 
    /// 	Gets the <see cref="GlyphMetrics2"/> with the specified character. 
    /// 	In C#, this property is the indexer for the <see cref="GlyphMap"/> class.
    /// </summary> 
    [System.Runtime.CompilerServices.IndexerName("pfn")]
    public GlyphMetrics2 this[char character]
    {
        get
        {
            // An exact match wins. Substitution is tried only when substituteChars is on, and only
            // one substitute character is tried.
            if (glyphs.ContainsKey(character))
            {
                return glyphs[character];
            }
            else if (substituteChars)
            {
                // IsSymbolCode decides which of the two mappings, FromSymbolCode or ToSymbolCode, supplies the substitute
                // character.
                if (SymbolCharMapper.IsSymbolCode(character))
                {
                    char d = SymbolCharMapper.FromSymbolCode(character);
                    if (glyphs.ContainsKey(d))
                    {
                        return glyphs[d];
                    }
                    return null;
                }
                else
                {
                    char c= SymbolCharMapper.ToSymbolCode(character);
                    if (glyphs.ContainsKey(c))
                    {
                        return glyphs[c];
                    }
                    return null;
                }
            }
            return null;
        }
        set
        {
            // Setting an existing character replaces its entry; it does not add a second one.
            glyphs[character] = value;
        }
    }

    public int GetGlyphCount() {
        return glyphs.Count;
    }

    public void AddGlyph(GlyphMetrics2 glyphIndex) {
        // Keyed by the glyph's own character, so a later glyph for the same character replaces the
        // earlier one.
        glyphs[glyphIndex.Character()] = glyphIndex;
    }

    public GlyphMetrics2 GetDefaultGlyph() {
        return defaultGlyph;
    }

    public void SetDefaultGlyph(GlyphMetrics2 emptyGlyphIndex) {
        defaultGlyph = emptyGlyphIndex;
    }

    public GlyphMetrics2 GetGlyph(char character) {
        GlyphMetrics2 glyphIndex = this[character];
        if (glyphIndex != null) {
            return glyphIndex;
        }
        return GetFallbackGlyph();
    }

    /// <summary>
    /// Matches on Width(), which holds the glyph id that the character maps to, and returns the
    /// first match in dictionary order.
    /// </summary>
    public GlyphMetrics2 FindGlyphByCode(int index) {
        foreach (GlyphMetrics2 glyphIndex in glyphs.Values) {
            if (glyphIndex.Width() == index) {
                return glyphIndex;
            }
        }
        return GetFallbackGlyph();
    }

    /// <summary>
    /// Fallback order is the default glyph, then the space glyph (which may itself go through
    /// substitution). If neither exists it throws.
    /// </summary>
    private GlyphMetrics2 GetFallbackGlyph() {
        GlyphMetrics2 result = defaultGlyph;
        if (result != null) {
            return result;
        }
        result = this[' '];
        if (result != null) {
            return result;
        }
        throw new InvalidOperationException(StringTable.kup(-823228276));
    }

    public Dictionary<char, GlyphMetrics2> GetGlyphs() {
        return glyphs;
    }
}
