/*
 * Builds glyph outlines for a CFF font on demand from its charstring index. The constructor binds
 * a glyph loader and a charset table to the new instance. Styles and names arrive later through
 * setters, and rendering, HasCompactFlag and width queries all need the default style to be set.
 * GetGlyphByIndex picks a style per glyph through FDSelect, seeds the pen with that style's
 * default width, and runs the glyph's charstring bytes through a FieldProcessor whose
 * GlyphPathBuilder fills a new LayerItem. Name lookups, text widths and per-glyph widths resolve
 * to a glyph index and reuse that path.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Represents a CFF font.
/// </summary>
internal class CffFont : FontFile3
{
    /// <summary>
    /// Written by SetVendor and read by GetPostScriptName; it is also the seed text for both
    /// culture registries when they are first created.
    /// </summary>
    private string postScriptName;
    private string description;
    private string name;
    private StyleDefinition defaultStyle;
    /// <summary>
    /// Per-font-dict styles. When this array is non-empty, GetGlyphByIndex picks one per glyph
    /// through FDSelect; otherwise every glyph uses the default style.
    /// </summary>
    private StyleDefinition[] alternateStyles;
    /// <summary>
    /// The constructor starts this at 0, and each SetName(string) call recomputes it;
    /// ParseStyleFlags never returns 0.
    /// </summary>
    private FontStyleFlags styleFlags;
    private GlyphLoaderAdapter glyphLoader;
    private CharStringIndex charStrings;
    private CharsetTable charset;
    private FontFile4 rasterizer;
    private CultureRegistry cultureName;
    private CultureRegistry cultureDescription;
    /// <summary>
    /// GetGlyphIds hands out this same list instance, so callers fill or read it in place.
    /// </summary>
    private List<int> glyphIds;
    private object nameLock = new object();
    private object descriptionLock = new object();

    internal CffFont(FontFile4 rasterizer)
    {
        glyphLoader = new GlyphLoaderAdapter(this);
        charStrings = new CharStringIndex();
        charset = new CharsetTable(this);
        this.rasterizer = rasterizer;
        styleFlags = 0;
        glyphIds = new List<int>();
    }

    internal CharStringIndex GetCharStringIndex()
    {
        return charStrings;
    }

    internal StyleDefinition[] GetAlternateStyles()
    {
        return alternateStyles;
    }

    internal void SetAlternateStyles(StyleDefinition[] styles)
    {
        alternateStyles = styles;
    }

    internal StyleDefinition GetDefaultStyle()
    {
        return defaultStyle;
    }

    internal void SetDefaultStyle(StyleDefinition style)
    {
        defaultStyle = style;
    }

    internal List<int> GetGlyphIds()
    {
        return glyphIds;
    }

    /// <summary>
    /// Gets font type.
    /// </summary>
    public override FontKind GetFontKind()
    {
        return FontKind.CFF;
    }

    public override string GetDescription()
    {
        return description;
    }

    public override void SetDescription(string value)
    {
        description = value;
    }

    public override string GetPostScriptName()
    {
        return postScriptName;
    }

    /// <summary>
    /// Stores the value that GetPostScriptName returns. Registries already built by GetCultureName
    /// or GetCultureDescription keep their old seed.
    /// </summary>
    public override void SetVendor(string value)
    {
        postScriptName = value;
    }

    /// <summary>
    /// Double-checked locking: the unlocked null test keeps later calls cheap, and the second test
    /// under nameLock stops two threads from both creating a registry. A null PostScript name seeds
    /// it with an empty string, and passing null to SetName(CultureRegistry) makes the next call
    /// rebuild it.
    /// </summary>
    public override CultureRegistry GetCultureName()
    {
        if (cultureName == null)
        {
            lock (nameLock)
            {
                if (cultureName == null)
                {
                    cultureName = new CultureRegistry(GetPostScriptName() != null ? GetPostScriptName() : string.Empty);
                }
            }
        }

        return cultureName;
    }

    public override void SetName(CultureRegistry value)
    {
        cultureName = value;
    }

    /// <summary>
    /// Same lazy pattern as GetCultureName, but under its own descriptionLock, so the two
    /// registries never block each other.
    /// </summary>
    public override CultureRegistry GetCultureDescription()
    {
        if (cultureDescription == null)
        {
            lock (descriptionLock)
            {
                if (cultureDescription == null)
                {
                    cultureDescription = new CultureRegistry(GetPostScriptName() != null ? GetPostScriptName() : string.Empty);
                }
            }
        }

        return cultureDescription;
    }

    public override void SetDescription(CultureRegistry value)
    {
        cultureDescription = value;
    }

    public override string GetName()
    {
        return name;
    }

    /// <summary>
    /// Keeps the style flags in step with the name; for example, a null name yields Regular.
    /// </summary>
    public override void SetName(string value)
    {
        name = value;
        styleFlags = ParseStyleFlags(name);
    }

    public override FontStyleFlags GetStyleFlags()
    {
        return styleFlags;
    }

    public bool HasCompactFlag()
    {
        return GetDefaultStyle().GetTopDict().IsCidKeyed;
    }

    /// <summary>
    /// Gets total number of glyphs in font.
    /// </summary>
    public override int GetGlyphCount()
    {
        return GetCharStringIndex().GetCharStrings().GetCount();
    }

    public override IGlyphLoader GetGlyphLoader()
    {
        return glyphLoader;
    }

    public override CharMapBase2 GetCharMap()
    {
        return charset;
    }

    public override RenderMode GetRenderMode()
    {
        return RenderMode.Type1;
    }

    public override FontFile4 GetRasterizer()
    {
        return rasterizer;
    }

    public override IMetricsProvider GetMetrics()
    {
        return new FontMetrics(this);
    }

    /// <summary>
    /// Gets the outlines of a glyph.
    /// </summary>
    public override LayerItem GetGlyph(CodePoint glyph)
    {
        // Dispatches on the runtime type of the code point. A CodePointRange is treated as a glyph
        // index through ljf(), and a NamedToken as a glyph name, which yields null when the name
        // is unknown. Anything else raises CffException.
        CodePointRange range;
        if ((range = (object)glyph as CodePointRange) != null)
        {
            return GetGlyphByIndex(range.ljf());
        }

        NamedToken token;
        if ((token = (object)glyph as NamedToken) != null)
        {
            return GetGlyphByName(token.GetName());
        }

        throw new CffException(StringTable.Lookup(-823271172));
    }

    /// <summary>
    /// Renders a glyph by its name.
    /// </summary>
    /// <returns>Outlines of the glyph if it exists, or null.</returns>
    public LayerItem GetGlyphByName(string glyphName)
    {
        int glyphIndex = FindGlyphIndex(glyphName);
        if (glyphIndex != -1)
        {
            return GetGlyphByIndex(glyphIndex);
        }

        return null;
    }

    internal int FindGlyphIndex(string glyphName)
    {
        CharsetTable charsetTable = (object)((FontFile3)this).GetCharMap() as CharsetTable;
        if (charsetTable != null)
        {
            NameIndexMap names = charsetTable.jwf();
            if (names.HasKey(glyphName))
            {
                // The mapped value is narrowed to char and looked up through the char map. The
                // result is cast to CodePointRange, which throws InvalidCastException if GetGlyph
                // returns another CodePoint type.
                return ((CodePointRange)(object)((FontFile3)this).GetCharMap().GetGlyph((char)names[glyphName])).ljf();
            }
        }

        return -1;
    }

    /// <summary>
    /// Renders a glyph by its index.
    /// </summary>
    public LayerItem GetGlyphByIndex(int index)
    {
        StyleDefinition style;
        double width = 0d;
        style = GetDefaultStyle();

        // FDSelect maps the glyph index to a style slot. A slot at or beyond the array length
        // keeps the default style; for example, slot 3 with two alternates does.
        if (alternateStyles != null && alternateStyles.Length != 0)
        {
            byte styleIndex = GetCharStringIndex().GetFdSelect().GetFontDictIndex(index);
            if (styleIndex < alternateStyles.Length)
            {
                style = alternateStyles[styleIndex];
            }
        }

        width = style.GetPrivateDict().DefaultWidth;

        int start;
        int length;
        charStrings.GetCharStrings().GetItemRange(index, out start, out length);

        // The charstring type always comes from the default style's top dict, whichever style was
        // chosen above.
        FieldProcessor processor = new FieldProcessor(GetDefaultStyle().GetTopDict().CharStringType);
        LayerItem result = new LayerItem();
        GlyphPathBuilder builder = new GlyphPathBuilder(processor, this, style, result);
        processor.SetContext(builder);
        builder.GetPen().SetAdvanceWidth(width);

        // Only the glyph's own bytes, start to start + length within the shared charstring data,
        // are processed; the builder fills result as a side effect.
        processor.Accept(new GlyphRange(charStrings.GetCharStrings().GetData(), start, length));
        return result;
    }

    public override CodePoint[] GetAllGlyphs()
    {
        CodePoint[] glyphs = new CodePoint[charStrings.GetCharStrings().GetCount()];
        int count = 0;
        for (int i = 0; i < charStrings.GetCharStrings().GetCount(); i++)
        {
            glyphs[count] = new CodePointRange(i);
            count++;
        }

        return glyphs;
    }

    /// <summary>
    /// Gets the advance width of a text at the given size.
    /// </summary>
    public override double GetKerning(string text, double size)
    {
        double totalAdvanceWidth = 0d;
        NameIndexMap encodingVector = ((CharsetTable)(object)((FontFile3)this).GetCharMap()).GetGlyphsByName();

        // For each character, NameClassifier supplies candidate glyph names. The first candidate
        // in the name map whose glyph renders adds its advance and ends the search; a character
        // with no match adds nothing.
        for (int charIndex = 0; charIndex < text.Length; charIndex++)
        {
            int nameCount = NameClassifier.GetSharedInstance().GetSourceLength(text[charIndex]);
            for (int nameIndex = 0; nameIndex < nameCount; nameIndex++)
            {
                string glyphName = NameClassifier.GetSharedInstance().Split(text[charIndex], nameIndex);
                if (encodingVector.HasKey(glyphName))
                {
                    int glyphIndex = encodingVector[glyphName];
                    LayerItem glyphPath = GetGlyph(new CodePointRange(glyphIndex));
                    if (glyphPath != null)
                    {
                        totalAdvanceWidth += glyphPath.OffsetXValue();
                        break;
                    }
                }
            }
        }

        // Advances are summed in font units and scaled by size / 1000; for example, a total of
        // 1500 at size 12 gives 18.
        return totalAdvanceWidth * size / 1000d;
    }

    /// <summary>
    /// Lowercases the name and sets Serif and Bold when each of two lookup strings occurs in it. A
    /// null name, or one with neither match, falls through to Regular.
    /// </summary>
    internal static FontStyleFlags ParseStyleFlags(string fontName)
    {
        FontStyleFlags flags = 0;

        if (fontName != null)
        {
            string lowered = fontName.ToLower();
            if (lowered.IndexOf(StringTable.Lookup(-823271236)) != -1)
                flags |= FontStyleFlags.Serif;
            if (lowered.IndexOf(StringTable.Lookup(-823271245)) != -1)
                flags |= FontStyleFlags.Bold;
        }

        if (flags == 0)
            flags = FontStyleFlags.Regular;

        return flags;
    }

    /// <summary>
    /// Gets array of glyph codes.
    /// </summary>
    public ushort[] GetCodePoints()
    {
        return charStrings.GetCharset().GetIdsByGlyph();
    }

    /// <summary>
    /// Gets advance width of a glyph.
    /// </summary>
    public double GetGlyphWidth(int glyphIndex)
    {
        // An id outside the GetGlyphsById array returns -1 without rendering; with 10 entries,
        // both 10 and -1 give -1.
        if (glyphIndex < 0 || charStrings.GetCharset().GetGlyphsById().Length <= glyphIndex)
        {
            return -1d;
        }

        // Maps the id to a glyph index and renders the full outline just to read its advance, so
        // every call pays for building the outline.
        return GetGlyphByIndex((int)charStrings.GetCharset().GetGlyphsById()[glyphIndex]).OffsetXValue();
    }
}
