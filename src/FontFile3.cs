/*
 * Abstract base for fonts, with static factories for loading, creating and converting them. Each
 * loading path wraps its source in a FontFile4 and ends in Load, which asks StyleLoaderBase for
 * the loader of that font type. Load logs a failure and rethrows it, whereas LoadFromRecord logs
 * and returns null. Creating, deriving and converting work only for FontKind.TTF and throw
 * UnsupportedFontKindException for other kinds. The static constructor prepares the pattern used
 * by SplitName and the logger used by the loaders.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Aspose.Xps;

internal abstract class FontFile3 : FontBase
{
    private static TraceLogger logger = null;
    private ExtraFontTables tables;


    /// <summary>
    /// Runs before any static member is used, so namePattern and logger are set before Load or
    /// SplitName touches them.
    /// </summary>
    static FontFile3()
    {
        namePattern = new Regex(StringTable.Lookup(-823263356));
        logger = AppHost.hkd().LoggingServices().Logger();
    }

    /// <summary>
    /// Factory function to decode font from internal represetation
    /// </summary>
    public static FontFile3 Load(FontFile4 paramFontOp)
    {
        try
        {
            return StyleLoaderBase.GetLoader(paramFontOp.GetFontType()).Load(paramFontOp);
        }
        catch (Exception ex)
        {
            logger.Log(string.Format(StringTable.Lookup(-823264166), FontDisplayName.GetDisplayName(paramFontOp)), ex);
            throw;
        }
    }

    /// <summary>
    /// Returns null both when the converter yields null and when conversion or loading throws; the
    /// exception text is logged, not rethrown. When Load fails, its own log entry is written first,
    /// so the failure is logged twice.
    /// </summary>
    public static FontFile3 LoadFromRecord(FontLoader paramSrc, IConverter factory)
    {
        try
        {
            FontFile4 result = factory.Convert(paramSrc);
            if (result != null)
                return Load(result);
        }
        catch (Exception e)
        {
            logger.Log(string.Format(StringTable.Lookup(-823264160), e.ToString()));
        }
        return null;
    }

    /// <summary>
    /// Factory function to create font representation from data provider.
    /// </summary>
    /// <param name="paramType">Font type</param>
    /// <param name="paramSrc">Font data.</param>
    /// <returns>Font representation</returns>
    public static FontFile3 LoadFromStream(FontKind paramType, FontData paramSrc)
    {
        FileEntry resorce = new FileEntry(paramSrc);
        return Load(new FontFile4(paramType, resorce));
    }

    /// <summary>
    /// Factory function to create font representation from file.
    /// </summary>
    /// <param name="paramType">Font type</param>
    /// <param name="paramSrc">Font file path</param>
    /// <returns>Font representation</returns>

    public static FontFile3 LoadFromPath(FontKind paramType, string paramSrc)
    {
        // Takes the path as given; the FileInfo constructor does not check that the file exists.
        FileEntry resorce = new FileEntry(new FileInfo(paramSrc));
        return Load(new FontFile4(paramType, resorce));
    }

    public static FontFile3 LoadFromBytes(FontKind paramType, byte[] paramData)
    {
        return Load(new FontFile4(paramType, (FontData)new ByteArrayFontSource(paramData)));
    }

    /// <summary>
    /// Factory funtion to create font from font type.
    /// </summary>
    /// <param name="paramType">Font type.</param>
    /// <returns>Font representation</returns>
    public static FontFile3 CreateEmpty(FontKind paramType)
    {
        // Only FontKind.TTF is supported; any other kind throws fm.
        if (paramType == FontKind.TTF)
        {
            return FontFile2.CreateEmpty();
        }
        throw new UnsupportedFontKindException();
    }

    /// <summary>
    /// Factory funtion to create font from existen one.
    /// </summary>
    /// <param name="fontType">Font type.</param>
    /// <param name="fontFrom">Existed font.</param>
    /// <returns>Font representation.</returns>
    public static FontFile3 CreateDerived(FontKind fontType, FontFile3 fontFrom, FlagHolder2 converter)
    {
        if (fontType == FontKind.TTF)
        {
            return FontFile2.CreateFromFont(fontFrom, converter);
        }
        throw new UnsupportedFontKindException();
    }

    /// <summary>
    /// This overload does not dispose the caller's stream. The path overload creates the file,
    /// overwriting any existing one, and disposes it after writing.
    /// </summary>
    public virtual void SaveTo(System.IO.Stream binaryWritter)
    {
        ContentWriter3 compliantWriter = ContentWriter3.Create(this, binaryWritter);
        compliantWriter.Write();
    }

    public virtual void SaveTo(string paramTrgFilename)
    {
        using (Stream stream = File.Create(paramTrgFilename))
        {
            ContentWriter3 compliantWriter = ContentWriter3.Create(this, stream);
            compliantWriter.Write();
        }
    }

    /// <summary>
    /// Requires this object to be a FontFile2, or the cast throws InvalidCastException. Glyphs 1 to
    /// count - 1 are added one by one to a new FontFile2, and each new glyph index is mapped to the
    /// character the source maps to the old index. Glyph 0 is not copied by the loop. The source
    /// PostScript name is passed to SetVendor.
    /// </summary>
    public virtual FontFile3 ConvertTo(FontKind paramType)
    {
        if (paramType == FontKind.TTF)
        {
            FontFile2 fontTarget = new FontFile2();
            FontFile2 fontSrc = (FontFile2)this;
            fontTarget.SetVendor(fontSrc.GetPostScriptName());
            fontTarget.SetName(this.GetCultureName());
            Dictionary<ushort, int> glyphMap = new Dictionary<ushort, int>();
            for (int i = 1; i < fontSrc.Maxp().GetCount(); i++)
            {
                CodePointRange glyphIndex = new CodePointRange(i);
                LayerItem glyph = fontSrc.GetGlyph(glyphIndex);
                char uni_value = this.GetCharMap().GetCharFromGlyph(glyphIndex);

                ushort outglyph = fontTarget.AddGlyph(glyph);
                ((FontFile3)fontTarget).GetCharMap().SetGlyphIndex(outglyph, uni_value);
                glyphMap.Add(outglyph, i);
            }
            return fontTarget;
        }
        throw new UnsupportedFontKindException();
    }

    private static Regex namePattern;
    /// <summary>
    /// If the pattern does not match, final is the whole name and remangled is empty; on a match,
    /// both come from two named groups of the pattern.
    /// </summary>
    public static void SplitName(string paramOrigName, out string final, out string remangled)
    {
        final = paramOrigName;
        remangled = string.Empty;
        Match m = namePattern.Match(final);
        if (m.Success)
        {
            final = m.Groups[StringTable.Lookup(-823264035)].Value;
            remangled = m.Groups[StringTable.Lookup(-823264046)].Value;
        }
    }

    /// <summary>
    /// Maps each UTF-16 code unit separately, so a character outside the Basic Multilingual Plane
    /// gives two lookups, one per surrogate. An empty string gives an empty array.
    /// </summary>
    public virtual CodePoint[] GetGlyphs(string tidyUnicode)
    {
        CodePoint[] tidyGlyphs = new CodePoint[tidyUnicode.Length];

        for (int i = 0; i < tidyUnicode.Length; i++)
        {
            tidyGlyphs[i] = GetCharMap().GetGlyph(tidyUnicode[i]);
        }

        return tidyGlyphs;
    }

    /// <summary>
    /// The extra-table holder is created here and the field is not reassigned in this class, so
    /// GetTables returns this same object.
    /// </summary>
    internal FontFile3()
    {
        this.tables = new ExtraFontTables();
    }

    internal ExtraFontTables GetTables()
    {
        return this.tables;
    }
    public abstract void SetName(string paramVal);
    public abstract void SetDescription(string paramVal);
    public abstract string GetPostScriptName();
    public abstract void SetVendor(string paramValue);
    public abstract void SetName(CultureRegistry paramMetrics);
    public abstract void SetDescription(CultureRegistry paramMetrics);
    public abstract LayerItem GetGlyph(CodePoint paramGlyphIndex);
    public abstract double GetKerning(string paramMetricskey, double paramDefaultValue);

    /// <summary>
    /// The revision the font gives itself; 0 for a kind that records none.
    /// </summary>
    public virtual double GetRevision()
    {
        return 0d;
    }
}
