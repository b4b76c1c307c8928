/*
 * Holds the names and metrics of one font and measures text with them. ReadNameTable fills the
 * name fields from a name table, and the setters fill the metrics. The measuring methods add up a
 * per-character value taken from the glyph map, then convert the sum from font units to a
 * requested size using the stored height. GetDisplayName takes the name from a string-backed font
 * file, or else builds one from the family name, the style and the pitch.
 */
using System;
using System.Drawing;

internal sealed class FontMetrics2
{
    private bool fixedPitch;
    private bool symbol;
    private bool embedded;
    private CharacterMapTable glyphSet;
    /// <summary>
    /// Every family-name entry from the name table. It is set by ReadNameTable and searched by
    /// HasFamilyAlias, so ReadNameTable must run first.
    /// </summary>
    private string[] familyAliases;
    private string familyName;
    private string styleName;
    private string fullName;
    private string postScriptName;
    private GlyphMap charMap;
    private FontStyle style;
    private int height;
    private int leftBearing;
    private int rightBearing;
    private int advance;
    private int capHeight;
    private int xHeight;
    private int baseline;
    private int stemWidth;
    private int underlinePos;
    private int underlineThickness;
    private int strikeoutPos;
    private int strikeoutThickness;
    private int superscriptY;
    private int subscriptY;
    private int italicAngle;
    private int weight;
    private float pointSize;
    private FontData fontFile;
    private byte[] tableData;
    private short minGlyphIndex;
    private short maxGlyphIndex;
    private short ascender;

    public string GetFamilyName()
    {
        return familyName;
    }

    public string GetStyleName()
    {
        return styleName;
    }

    public string GetFullName()
    {
        return fullName;
    }

    public string GetPostScriptName()
    {
        return postScriptName;
    }

    /// <summary>
    /// Returns null when no font file is set. A StringFontSource supplies its own name; any other
    /// font file gets a name built by BuildUniqueName.
    /// </summary>
    public string GetDisplayName()
    {
        if (GetFontFile() == null)
        {
            return null;
        }
        object file = GetFontFile();
        StringFontSource source = file as StringFontSource;
        if (source == null)
        {
            return BuildUniqueName();
        }
        return source.GetName();
    }

    public GlyphMap GetCharMap()
    {
        return charMap;
    }

    public void SetCharMap(GlyphMap value)
    {
        charMap = value;
    }

    public FontStyle GetStyle()
    {
        return style;
    }

    public void SetStyle(FontStyle value)
    {
        style = value;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    public int GetLeftBearing()
    {
        return leftBearing;
    }

    public void SetLeftBearing(int value)
    {
        leftBearing = value;
    }

    public int GetRightBearing()
    {
        return rightBearing;
    }

    public void SetRightBearing(int value)
    {
        rightBearing = value;
    }

    /// <summary>
    /// The sum of the left and right bearings, e.g. 40 and 25 give 65.
    /// </summary>
    public int GetTotalBearing()
    {
        return leftBearing + rightBearing;
    }

    public int GetAdvance()
    {
        return advance;
    }

    public void SetAdvance(int value)
    {
        advance = value;
    }

    public int GetCapHeight()
    {
        return capHeight;
    }

    public void SetCapHeight(int value)
    {
        capHeight = value;
    }

    public int GetBaseline()
    {
        return baseline;
    }

    public void SetBaseline(int value)
    {
        baseline = value;
    }

    public int GetStemWidth()
    {
        return stemWidth;
    }

    public void SetStemWidth(int value)
    {
        stemWidth = value;
    }

    public int GetUnderlinePos()
    {
        return underlinePos;
    }

    public void SetUnderlinePos(int value)
    {
        underlinePos = value;
    }

    public int GetUnderlineThickness()
    {
        return underlineThickness;
    }

    public void SetUnderlineThickness(int value)
    {
        underlineThickness = value;
    }

    public int GetXHeight()
    {
        return xHeight;
    }

    public void SetXHeight(int value)
    {
        xHeight = value;
    }

    public int GetStrikeoutPos()
    {
        return strikeoutPos;
    }

    public void SetStrikeoutPos(int value)
    {
        strikeoutPos = value;
    }

    public int GetStrikeoutThickness()
    {
        return strikeoutThickness;
    }

    public void SetStrikeoutThickness(int value)
    {
        strikeoutThickness = value;
    }

    public int GetSuperscriptY()
    {
        return superscriptY;
    }

    public void SetSuperscriptY(int value)
    {
        superscriptY = value;
    }

    public int GetSubscriptY()
    {
        return subscriptY;
    }

    public void SetSubscriptY(int value)
    {
        subscriptY = value;
    }

    public int GetItalicAngle()
    {
        return italicAngle;
    }

    public void SetItalicAngle(int value)
    {
        italicAngle = value;
    }

    public int GetWeight()
    {
        return weight;
    }

    public void SetWeight(int value)
    {
        weight = value;
    }

    public float GetPointSize()
    {
        return pointSize;
    }

    public void SetPointSize(float value)
    {
        pointSize = value;
    }

    public float MeasureText(string text, float size)
    {
        return MeasureTextRange(text, 0, text.Length, size);
    }

    /// <summary>
    /// The end is clamped to the text length, so a count that runs past the end is cut short. For
    /// example, "abc" with start 1 and count 10 gives end 3 and sums characters 1 and 2. The sum is
    /// kept as an integer in font units and scaled once at the end.
    /// </summary>
    public float MeasureTextRange(string text, int start, int count, float size)
    {
        int end = start + count;
        if (end > text.Length)
        {
            end = text.Length;
        }
        int total = 0;
        for (int index = start; index < end; index++)
        {
            total += GetCharAdvance(text[index]);
        }
        return ScaleToPoints((float)total, size);
    }

    public float MeasureChar(char character, float size)
    {
        return ScaleToPoints((float)GetCharAdvance(character), size);
    }

    /// <summary>
    /// The per-character value used for measuring is the Height of the glyph that the char map
    /// returns for the character; SetCharMap must have been called first.
    /// </summary>
    private int GetCharAdvance(char character)
    {
        return charMap.GetGlyph(character).Height();
    }

    /// <summary>
    /// Returns units * size / height. For example, height 2048, size 12 and 1024 units give 2048/12
    /// ≈ 170.67 units per point, so the result is 6.
    /// </summary>
    public float ScaleToPoints(float units, float size)
    {
        float unitsPerPoint = GetHeight() / size;
        return units / unitsPerPoint;
    }

    /// <summary>
    /// The PostScript name is read through GetAsciiName, while the other names use GetName.
    /// familyAliases keeps all family-name entries, not just the one chosen for familyName.
    /// </summary>
    public void ReadNameTable(NameTable2 table)
    {
        familyName = table.GetName(NameId.FamilyName);
        styleName = table.GetName(NameId.SubfamilyName);
        fullName = table.GetName(NameId.FullName);
        postScriptName = table.GetAsciiName(NameId.PostScriptName);
        familyAliases = table.GetAllNames(NameId.FamilyName);
    }

    /// <summary>
    /// Compares each alias with ImageStreamHelper.NamesMatch and returns true at the first match.
    /// </summary>
    public bool HasFamilyAlias(string name)
    {
        foreach (string alias in familyAliases)
        {
            if (ImageStreamHelper.NamesMatch(alias, name))
            {
                return true;
            }
        }
        return false;
    }

    internal CharacterMapTable GetGlyphSet()
    {
        return glyphSet;
    }

    internal void SetGlyphSet(CharacterMapTable value)
    {
        glyphSet = value;
    }

    internal bool IsEmbeddedFlag()
    {
        return embedded;
    }

    internal void SetEmbedded(bool value)
    {
        embedded = value;
    }

    internal bool IsFixedPitch()
    {
        return fixedPitch;
    }

    internal void SetFixedPitch(bool value)
    {
        fixedPitch = value;
    }

    internal bool IsSymbol()
    {
        return symbol;
    }

    internal void SetSymbol(bool value)
    {
        symbol = value;
    }

    public FontData GetFontFile()
    {
        return fontFile;
    }

    public void SetFontFile(FontData value)
    {
        fontFile = value;
    }

    /// <summary>
    /// Defers to the glyph set, so SetGlyphSet must have been called before this.
    /// </summary>
    public bool HasGlyphs()
    {
        return glyphSet.HasSymbolSubtable();
    }

    public byte[] GetTableData()
    {
        return tableData;
    }

    public void SetTableData(byte[] value)
    {
        tableData = value;
    }

    public short GetMinGlyphIndex()
    {
        return minGlyphIndex;
    }

    public void SetMinGlyphIndex(short value)
    {
        minGlyphIndex = value;
    }

    /// <summary>
    /// Builds a 16-byte buffer with the family name's hash code in bytes 0 to 3 and the style in
    /// bytes 4 to 7, leaving the rest zero. The buffer becomes a Guid, which is formatted with a
    /// string-table pattern and joined with a suffix chosen by fixedPitch.
    /// </summary>
    private string BuildUniqueName()
    {
        byte[] bytes = new byte[16];
        ImageStreamHelper.WriteInt32(GetFamilyName().GetHashCode(), bytes, 0);
        ImageStreamHelper.WriteInt32((int)GetStyle(), bytes, 4);
        Guid guid = new Guid(bytes);
        string id = guid.ToString(StringTable.Lookup(-823288709));
        string suffix = fixedPitch ? StringTable.Lookup(-823275733) : StringTable.Lookup(-823275727);
        return string.Format(StringTable.Lookup(-823351462), id, suffix);
    }

    public short GetAscender()
    {
        return ascender;
    }

    public void SetAscender(short value)
    {
        ascender = value;
    }

    public short GetMaxGlyphIndex()
    {
        return maxGlyphIndex;
    }

    public void SetMaxGlyphIndex(short value)
    {
        maxGlyphIndex = value;
    }
}
