using System.Collections.Generic;
using Aspose.Xps;

/// <summary>
/// A TrueType font. Its names live in its 'name' table, its character map in 'cmap', its glyphs
/// in 'glyf' with their places in 'loca' and their widths in 'hmtx'. A font made in memory starts
/// with empty tables and takes glyphs through ivb.
/// </summary>
internal partial class FontFile2 : FontFile3
{
    private readonly FontFile4 rasterizer;
    private readonly SortedDictionary<int, GlyphTableBase> tablesByTag = new SortedDictionary<int, GlyphTableBase>();
    private NameTable3 names;
    private Header cmap;
    private TrueTypeCharMap charMap;
    private readonly object charMapLock = new object();

    /// <summary>
    /// An empty font: a name table, a character map and glyph tables without glyphs.
    /// </summary>
    public FontFile2()
    {
        FontFileInfo info = new FontFileInfo(null, null);
        AddTable(CodePointIds.Head, new FontHeadTable(info, this));
        AddTable(CodePointIds.Maxp, new GlyphCounter(info, this));
        AddTable(CodePointIds.Hhea, new GlyphLocaTable(info, this));
        AddTable(CodePointIds.Hmtx, new HorizontalMetrics(info, this));
        AddTable(CodePointIds.Loca, new LocaOffsetTable(info, this));
        AddTable(CodePointIds.Glyf, new GlyfTable(info, this));
        AddTable(CodePointIds.Cmap, new Header(info, this));
        AddTable(CodePointIds.Name, new NameTable3(info, this));
        // A new 'loca' starts with the end offset of no glyphs.
        Loca().Offsets().Add(0u);
    }

    /// <summary>
    /// A font read from the source the description names; its tables are added as they are read.
    /// </summary>
    internal FontFile2(FontFile4 rasterizer)
    {
        this.rasterizer = rasterizer;
    }

    /// <summary>
    /// Creates an empty TrueType font.
    /// </summary>
    internal static FontFile2 CreateEmpty()
    {
        return new FontFile2();
    }

    /// <summary>
    /// A TrueType font with the glyphs of another font, in the same order, each glyph keeping the
    /// character it shows. The flag is set when a glyph of the source has no outline and is left
    /// out, so later glyphs move up one index.
    /// </summary>
    internal static FontFile2 CreateFromFont(FontFile3 source, FlagHolder2 converter)
    {
        FontFile2 target = new FontFile2();
        target.SetVendor(source.GetPostScriptName());
        target.SetName(source.GetCultureName());
        target.SetDescription(source.GetCultureDescription());
        CodePoint[] glyphs = source.GetAllGlyphs();
        for (int i = 0; i < glyphs.Length; i++)
        {
            LayerItem glyph = source.GetGlyph(glyphs[i]);
            if (glyph == null)
            {
                if (converter != null)
                {
                    converter.SetValue(true);
                }
                continue;
            }
            ushort index = target.AddGlyph(glyph);
            char c = source.GetCharMap().GetCharFromGlyph(glyphs[i]);
            if (c != '\0')
            {
                target.GetCharMap().SetGlyphIndex(index, c);
            }
        }
        return target;
    }

    /// <summary>
    /// Adds the glyph to the font and gives its index; a glyph already added gives the index it got
    /// then. The new glyph's place follows the last one in 'loca' and its advance is the glyph's
    /// own.
    /// </summary>
    internal ushort AddGlyph(LayerItem glyph)
    {
        if (Glyf().HasEntry(glyph))
        {
            return Glyf().GetChunkIndex(glyph);
        }
        byte[] data;
        bool added;
        Glyf().EncodeEntry(glyph, out data, out added);
        ushort index = Maxp().GetCount();
        if (added)
        {
            GlyphOffsets offsets = Loca().Offsets();
            offsets.Add(offsets.Get(offsets.Count() - 1) + (uint)data.Length);
            Hmtx().Records().Add(new HorizontalMetrics.LocaRecord((ushort)glyph.OffsetXValue(), (short)glyph.Envelope().Left));
            Hhea().SetMetricCount((ushort)Hmtx().Records().Count());
            Maxp().SetCount((ushort)(index + 1));
            Loca().SetModified(true);
            Hmtx().SetModified(true);
        }
        return index;
    }

    /// <summary>
    /// Takes a table of the font under its tag, and as the font's table of its kind.
    /// </summary>
    internal void AddTable(int tag, GlyphTableBase table)
    {
        tablesByTag[tag] = table;
        if (table is NameTable3)
        {
            names = (NameTable3)table;
        }
        else if (table is Header)
        {
            cmap = (Header)table;
        }
        else
        {
            AddTable(table);
        }
    }

    /// <summary>
    /// The font's tables by tag, in ascending tag order.
    /// </summary>
    internal SortedDictionary<int, GlyphTableBase> GetTablesByTag()
    {
        return tablesByTag;
    }

    internal NameTable3 Names()
    {
        if (names != null)
        {
            names.EnsureLoaded();
        }
        return names;
    }

    internal Header Cmap()
    {
        return cmap;
    }

    public override FontKind GetFontKind()
    {
        return FontKind.TTF;
    }

    /// <summary>
    /// The family name.
    /// </summary>
    public override string GetName()
    {
        return Names() == null ? null : Names().GetName(NameId.FamilyName);
    }

    public override void SetName(string value)
    {
        Names().SetName(NameId.FamilyName, value);
    }

    /// <summary>
    /// The family name in every language the font gives it.
    /// </summary>
    public override CultureRegistry GetCultureName()
    {
        return Names() == null ? null : Names().GetRecordValues(NameId.FamilyName);
    }

    /// <summary>
    /// Only the preferred name of the registry is kept.
    /// </summary>
    public override void SetName(CultureRegistry value)
    {
        if (value != null)
        {
            SetName(value.GetPreferredName());
        }
    }

    /// <summary>
    /// The full name.
    /// </summary>
    public override string GetDescription()
    {
        return Names() == null ? null : Names().GetName(NameId.FullName);
    }

    public override void SetDescription(string value)
    {
        Names().SetName(NameId.FullName, value);
    }

    public override CultureRegistry GetCultureDescription()
    {
        return Names() == null ? null : Names().GetRecordValues(NameId.FullName);
    }

    public override void SetDescription(CultureRegistry value)
    {
        if (value != null)
        {
            SetDescription(value.GetPreferredName());
        }
    }

    /// <summary>
    /// The PostScript name the font gives, or else its family name without spaces, as PostScript
    /// names may not hold any.
    /// </summary>
    public override string GetPostScriptName()
    {
        if (Names() == null)
        {
            return null;
        }
        string name = Names().GetName(NameId.PostScriptName);
        if (name == null)
        {
            name = GetName();
            return name == null ? null : name.Replace(" ", string.Empty);
        }
        return name;
    }

    /// <summary>
    /// Sets the PostScript name, as the other font kinds do.
    /// </summary>
    public override void SetVendor(string value)
    {
        Names().SetName(NameId.PostScriptName, value);
    }

    /// <summary>
    /// Bold from the OS/2 selection flags; Serif from the OS/2 family class (the IBM classes of
    /// serif faces: 1 to 5 and 7); Regular when neither holds or the font has no OS/2 table.
    /// </summary>
    public override FontStyleFlags GetStyleFlags()
    {
        FontStyleFlags flags = 0;
        Os2Table os2 = Os2();
        if (os2 != null)
        {
            if ((os2.fsSelection & 32) != 0)
            {
                flags |= FontStyleFlags.Bold;
            }
            int familyClass = os2.familyClass >> 8;
            if ((familyClass >= 1 && familyClass <= 5) || familyClass == 7)
            {
                flags |= FontStyleFlags.Serif;
            }
        }
        if (flags == 0)
        {
            flags = FontStyleFlags.Regular;
        }
        return flags;
    }

    public override RenderMode GetRenderMode()
    {
        return RenderMode.TrueType;
    }

    public override int GetGlyphCount()
    {
        return Maxp().GetCount();
    }

    /// <summary>
    /// TrueType glyphs are read through the glyph table.
    /// </summary>
    public override IGlyphLoader GetGlyphLoader()
    {
        return Glyf();
    }

    /// <summary>
    /// Made on first use over the 'cmap' table.
    /// </summary>
    public override CharMapBase2 GetCharMap()
    {
        if (charMap == null)
        {
            lock (charMapLock)
            {
                if (charMap == null)
                {
                    charMap = new TrueTypeCharMap(this);
                }
            }
        }
        return charMap;
    }

    /// <summary>
    /// The description of the source the font was read from; null for a font made in memory.
    /// </summary>
    public override FontFile4 GetRasterizer()
    {
        return rasterizer;
    }

    /// <summary>
    /// TrueType widths come from the 'hmtx' table.
    /// </summary>
    public override IMetricsProvider GetMetrics()
    {
        return Hmtx();
    }

    public override CodePoint[] GetAllGlyphs()
    {
        CodePoint[] glyphs = new CodePoint[GetGlyphCount()];
        for (int i = 0; i < glyphs.Length; i++)
        {
            glyphs[i] = new CodePointRange(i);
        }
        return glyphs;
    }

    /// <summary>
    /// The outline of the glyph with the index; null for an index the glyph table does not hold.
    /// </summary>
    public override LayerItem GetGlyph(CodePoint glyph)
    {
        int index = ((CodePointRange)glyph).Value();
        if (!Glyf().IsIndexInRange(index))
        {
            return null;
        }
        return Glyf().LoadEntry(index);
    }

    /// <summary>
    /// The advance width of the text at the size: each character's glyph advance from 'hmtx', in
    /// units of the em square given by 'head'.
    /// </summary>
    public override double GetKerning(string text, double size)
    {
        double total = 0d;
        for (int i = 0; i < text.Length; i++)
        {
            int index = ((CodePointRange)GetCharMap().GetGlyph(text[i])).Value();
            total += Hmtx().GetAdvance(index);
        }
        return total * size / Head().UnitsPerEm();
    }

    /// <summary>
    /// The font revision from the 'head' table.
    /// </summary>
    public override double GetRevision()
    {
        return Head().Revision();
    }
}
