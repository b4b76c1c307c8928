using System;

/// <summary>
/// A Type 1 font: the entries its program declares, glyphs found by name through its encoding,
/// outlines drawn from its charstrings and the metrics its metrics file gives.
/// </summary>
internal class FontSource : FontFile3
{
    private readonly FontProgramInfo info;
    private readonly GlyphMapper charMap;
    private readonly SymbolStyle metrics;
    private readonly GlyphLoaderAdapter glyphLoader;
    private readonly FontFile4 rasterizer;
    private CultureRegistry cultureName;
    private CultureRegistry cultureDescription;
    /// <summary>
    /// Separate locks keep the lazy name and description from blocking each other.
    /// </summary>
    private readonly object nameLock = new object();
    private readonly object descriptionLock = new object();

    internal FontSource(FontFile4 rasterizer)
    {
        this.rasterizer = rasterizer;
        info = new FontProgramInfo();
        charMap = new GlyphMapper(this);
        metrics = new SymbolStyle();
        glyphLoader = new GlyphLoaderAdapter(this);
    }

    internal FontProgramInfo GetInfo()
    {
        return info;
    }

    public override FontKind GetFontKind()
    {
        return FontKind.Type1;
    }

    /// <summary>
    /// The family name.
    /// </summary>
    public override string GetName()
    {
        return info.GetDescription().GetFifthText();
    }

    public override void SetName(string value)
    {
        info.GetDescription().SetFifthText(value);
    }

    /// <summary>
    /// The full name.
    /// </summary>
    public override string GetDescription()
    {
        return info.GetDescription().GetFourthText();
    }

    public override void SetDescription(string value)
    {
        info.GetDescription().SetFourthText(value);
    }

    public override string GetPostScriptName()
    {
        return info.GetName();
    }

    /// <summary>
    /// Sets the PostScript name, as the other font kinds do.
    /// </summary>
    public override void SetVendor(string value)
    {
        info.SetName(value);
    }

    public override CultureRegistry GetCultureName()
    {
        // Double-checked creation: built once under the lock, from the family name or, without
        // one, from the PostScript name.
        if (cultureName == null)
        {
            lock (nameLock)
            {
                if (cultureName == null)
                {
                    cultureName = new CultureRegistry(NameOr(GetName()));
                }
            }
        }
        return cultureName;
    }

    public override void SetName(CultureRegistry value)
    {
        cultureName = value;
    }

    public override CultureRegistry GetCultureDescription()
    {
        if (cultureDescription == null)
        {
            lock (descriptionLock)
            {
                if (cultureDescription == null)
                {
                    cultureDescription = new CultureRegistry(NameOr(GetDescription()));
                }
            }
        }
        return cultureDescription;
    }

    public override void SetDescription(CultureRegistry value)
    {
        cultureDescription = value;
    }

    private string NameOr(string name)
    {
        if (name != null)
        {
            return name;
        }
        return GetPostScriptName() != null ? GetPostScriptName() : string.Empty;
    }

    /// <summary>
    /// Read from the full name, or the PostScript name when the program gives none, the way
    /// compact fonts read theirs.
    /// </summary>
    public override FontStyleFlags GetStyleFlags()
    {
        return CffFont.ParseStyleFlags(GetDescription() != null ? GetDescription() : GetPostScriptName());
    }

    public override int GetGlyphCount()
    {
        return info.GetTags().Count();
    }

    public override IGlyphLoader GetGlyphLoader()
    {
        return glyphLoader;
    }

    /// <summary>
    /// The one encoding of the font, which the loader fills.
    /// </summary>
    public override CharMapBase2 GetCharMap()
    {
        return charMap;
    }

    public override RenderMode GetRenderMode()
    {
        return RenderMode.Type1;
    }

    public override FontFile4 GetRasterizer()
    {
        return rasterizer;
    }

    /// <summary>
    /// The one metrics object of the font, which the loader fills from the metrics file.
    /// </summary>
    public override IMetricsProvider GetMetrics()
    {
        return metrics;
    }

    /// <summary>
    /// Every glyph program by name, in file order.
    /// </summary>
    public override CodePoint[] GetAllGlyphs()
    {
        CodePoint[] glyphs = new CodePoint[GetGlyphCount()];
        for (int i = 0; i < glyphs.Length; i++)
        {
            glyphs[i] = new NamedToken(info.GetTags().Entries[i].GetName());
        }
        return glyphs;
    }

    /// <summary>
    /// The outline of a glyph given by name, or by its place among the glyph programs; null when
    /// the font has no such glyph.
    /// </summary>
    public override LayerItem GetGlyph(CodePoint glyph)
    {
        NamedToken token = glyph as NamedToken;
        if (token != null)
        {
            return DrawGlyph(info.GetTags().Find(token.GetName()));
        }
        CodePointRange range = glyph as CodePointRange;
        if (range != null)
        {
            int index = range.Value();
            return index >= 0 && index < GetGlyphCount() ? DrawGlyph(info.GetTags().Entries[index]) : null;
        }
        throw new NotSupportedException();
    }

    private LayerItem DrawGlyph(TagEntry tag)
    {
        if (tag == null || tag.GetData() == null)
        {
            return null;
        }
        byte[] program = DecodeProgram(tag.GetData());
        Type1CharStringProcessor processor = new Type1CharStringProcessor();
        LayerItem result = new LayerItem();
        processor.mwl(new Type1PathBuilder(processor, this, result));
        processor.haq(new GlyphRange(program, 0, program.Length));
        return result;
    }

    /// <summary>
    /// Decrypts a charstring or subroutine as read from the program and drops its random leading
    /// bytes; with a negative skip length the program keeps them in clear.
    /// </summary>
    internal byte[] DecodeProgram(byte[] encrypted)
    {
        int skip = info.GetSettings().GetSkipLength();
        if (skip < 0)
        {
            return encrypted;
        }
        return Type1Cipher.Decrypt(encrypted, 0, encrypted.Length, Type1Cipher.CharStringKey, skip);
    }

    /// <summary>
    /// The advance width of the text at the size. Each character's glyph takes its width from the
    /// metrics file when that lists it, else from its charstring; kerning pairs of the metrics file
    /// are added between neighbours.
    /// </summary>
    public override double GetKerning(string text, double size)
    {
        double total = 0d;
        NamedToken previous = null;
        for (int i = 0; i < text.Length; i++)
        {
            NamedToken token = (NamedToken)GetCharMap().GetGlyph(text[i]);
            if (metrics.HasGlyph(token))
            {
                total += metrics.GetWidth(token);
            }
            else
            {
                LayerItem outline = token.GetName() == null ? null : GetGlyph(token);
                if (outline != null)
                {
                    total += outline.OffsetXValue() * GlyphUnitsPerThousand();
                }
            }
            if (previous != null)
            {
                total += metrics.GetKerning(previous, token);
            }
            previous = token;
        }
        // Metrics are in thousandths of the size.
        return total * size / 1000d;
    }

    /// <summary>
    /// Glyph units per thousandth of the size, from the font matrix; 1 for the usual matrix
    /// of 0.001 or when the program gives none.
    /// </summary>
    private double GlyphUnitsPerThousand()
    {
        double[] matrix = info.GetTransform().GetValues();
        if (matrix == null || matrix.Length < 1 || matrix[0] == 0d)
        {
            return 1d;
        }
        return matrix[0] * 1000d;
    }
}
