using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Char map of a compact font: character codes select glyphs through the font's encoding, and
/// glyph names come from the string ids the charset and encoding give. Names are known for the
/// string ids the standard encoding uses.
/// </summary>
internal sealed class CharsetTable : CharMapBase2, ICharMap
{
    private readonly CffFont font;
    private CmapMapping mapping;
    private NameIndexMap codesByName;
    private NameIndexMap glyphsByName;
    private Dictionary<int, string> namesById;
    private readonly object mappingLock = new object();
    private readonly object namesLock = new object();

    public CharsetTable(CffFont font)
    {
        this.font = font;
    }

    /// <summary>
    /// The glyph and string id of each code, read from the font's encoding on first use.
    /// </summary>
    private CmapMapping Mapping()
    {
        if (mapping == null)
        {
            lock (mappingLock)
            {
                if (mapping == null)
                {
                    CmapMapping result = new CmapMapping();
                    FontData source = font.GetRasterizer().GetSources()[0].Source();
                    Stream stream = source.OpenStream();
                    try
                    {
                        new Aspose.Xps.CmapTableLoader(font, new SubStreamReader(stream)).FillMappings(result);
                    }
                    finally
                    {
                        if (source.ShouldClose())
                        {
                            stream.Close();
                        }
                    }
                    mapping = result;
                }
            }
        }
        return mapping;
    }

    /// <summary>
    /// The glyph name of a string id, or null when the id is not one of the names known here.
    /// </summary>
    private string NameOf(int id)
    {
        if (namesById == null)
        {
            lock (namesLock)
            {
                if (namesById == null)
                {
                    // The standard encoding gives each of its names a code and a string id, so the
                    // two tables together name those ids.
                    CharacterNameMap names = new CharacterNameMap();
                    names.LoadDefaults();
                    Dictionary<int, string> result = new Dictionary<int, string>();
                    for (int code = 0; code < 256; code++)
                    {
                        ushort standardId = EncodingRegistry.GetInstance().GetStandardEncoding().GetStringId((byte)code);
                        if (standardId != 0 && names[code] != null)
                        {
                            result[standardId] = names[code];
                        }
                    }
                    namesById = result;
                }
            }
        }
        string name;
        return namesById.TryGetValue(id, out name) ? name : null;
    }

    /// <summary>
    /// Glyph names to the character codes the encoding gives them; the lowest code wins.
    /// </summary>
    public NameIndexMap jwf()
    {
        if (codesByName == null)
        {
            NameIndexMap result = new NameIndexMap();
            for (int code = 0; code < 256; code++)
            {
                string name = Mapping().NameIds[code] != 0 ? NameOf(Mapping().NameIds[code]) : null;
                if (name != null && !result.HasKey(name))
                {
                    result.AddEntry(name, code);
                }
            }
            codesByName = result;
        }
        return codesByName;
    }

    /// <summary>
    /// Glyph names to glyph indexes, from the charset; the lowest glyph wins.
    /// </summary>
    public NameIndexMap GetGlyphsByName()
    {
        if (glyphsByName == null)
        {
            NameIndexMap result = new NameIndexMap();
            ushort[] ids = font.GetCharStringIndex().GetCharset().GetIdsByGlyph();
            for (int glyph = 0; glyph < ids.Length; glyph++)
            {
                string name = NameOf(ids[glyph]);
                if (name != null && !result.HasKey(name))
                {
                    result.AddEntry(name, glyph);
                }
            }
            glyphsByName = result;
        }
        return glyphsByName;
    }

    public NameIndexMap ReverseTable()
    {
        return jwf();
    }

    /// <summary>
    /// The glyph the encoding gives the character's code; glyph 0 for codes above 255 or codes the
    /// encoding leaves out.
    /// </summary>
    public CodePoint GetGlyph(char c)
    {
        if (c > 0xff)
        {
            return CodePointRange.MissingGlyph;
        }
        return new CodePointRange(Mapping().GlyphIndexes[c]);
    }

    /// <summary>
    /// The encoding alone selects the glyph, so the source is not consulted.
    /// </summary>
    public CodePoint GetGlyphWithSource(GlyphSource2 source, char c)
    {
        return GetGlyph(c);
    }

    /// <summary>
    /// Gives the character's code the glyph; codes above 255 are outside the encoding and throw.
    /// </summary>
    public void SetGlyphIndex(ushort index, char c)
    {
        if (c > 0xff)
        {
            throw new ArgumentOutOfRangeException(nameof(c));
        }
        Mapping().GlyphIndexes[c] = index;
    }

    /// <summary>
    /// The lowest code the encoding gives the glyph, or '\0'.
    /// </summary>
    public char GetCharFromGlyph(CodePoint glyph)
    {
        CodePointRange range = glyph as CodePointRange;
        if (range != null && range.ljf() != 0)
        {
            for (int code = 0; code < 256; code++)
            {
                if (Mapping().GlyphIndexes[code] == range.ljf())
                {
                    return (char)code;
                }
            }
        }
        return '\0';
    }

    /// <summary>
    /// Tries each name the character may have and returns the first glyph the charset names so;
    /// glyph 0 when none is found.
    /// </summary>
    public CodePoint FindGlyphForChar(char c)
    {
        int count = NameClassifier.GetSharedInstance().GetSourceLength(c);
        for (int i = 0; i < count; i++)
        {
            string name = NameClassifier.GetSharedInstance().Split(c, i);
            if (GetGlyphsByName().HasKey(name))
            {
                return new CodePointRange(GetGlyphsByName()[name]);
            }
        }
        return CodePointRange.MissingGlyph;
    }
}
