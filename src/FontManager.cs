using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Finds installed fonts by family and style. The font folders are scanned once; the framework's
/// font services name the family of each file, resolve a family that is not installed to the one
/// the system substitutes for it, and give the metrics and advances of each style.
/// </summary>
internal sealed class FontManager
{
    private static readonly object syncRoot = new object();

    private static FontManager instance;

    private static string[] fontFolders = GetDefaultFontFolders();

    private static readonly FontStyle[] FaceStyles = new FontStyle[]
    {
        FontStyle.Regular, FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic
    };

    /// <summary>
    /// The characters whose advances are measured for each face: ASCII, Latin-1 and Latin
    /// Extended-A, Greek and Cyrillic, general punctuation and the currency signs.
    /// </summary>
    private static readonly int[][] MeasuredRanges = new int[][]
    {
        new int[] { 0x20, 0x7E }, new int[] { 0xA0, 0x17F }, new int[] { 0x370, 0x3FF },
        new int[] { 0x400, 0x4FF }, new int[] { 0x2000, 0x206F }, new int[] { 0x20A0, 0x20BF }
    };

    private readonly SortedDictionary<string, List<string>> filesByFamily =
        new SortedDictionary<string, List<string>>(FontNameComparer.Instance);

    private readonly SortedDictionary<string, FontFamilyGroup> groups =
        new SortedDictionary<string, FontFamilyGroup>(FontNameComparer.Instance);

    private FontManager(string[] folders)
    {
        foreach (string folder in folders)
        {
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    AddFontFile(file);
                }
            }
        }
    }

    public static FontManager GetInstance()
    {
        lock (syncRoot)
        {
            if (instance == null)
            {
                instance = new FontManager(fontFolders);
            }
            return instance;
        }
    }

    /// <summary>
    /// The folders searched, with their subfolders, for font files.
    /// </summary>
    public static string[] GetFontFolders()
    {
        lock (syncRoot)
        {
            return (string[])fontFolders.Clone();
        }
    }

    /// <summary>
    /// Sets the folders to search; the next GetInstance scans them afresh.
    /// </summary>
    public static void SetFontFolders(string[] folders)
    {
        lock (syncRoot)
        {
            fontFolders = (string[])folders.Clone();
            instance = null;
        }
    }

    /// <summary>
    /// The system font folder on Windows; elsewhere the shared font folders of the machine and
    /// the user's own.
    /// </summary>
    private static string[] GetDefaultFontFolders()
    {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            return new string[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
        }
        string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        return new string[]
        {
            Path.Combine(Path.DirectorySeparatorChar.ToString(), Path.Combine("usr", Path.Combine("share", "fonts"))),
            Path.Combine(Path.DirectorySeparatorChar.ToString(), Path.Combine("usr", Path.Combine("local", Path.Combine("share", "fonts")))),
            Path.Combine(home, ".fonts")
        };
    }

    /// <summary>
    /// Files the framework cannot load as fonts are passed over.
    /// </summary>
    private void AddFontFile(string file)
    {
        try
        {
            using (PrivateFontCollection collection = new PrivateFontCollection())
            {
                collection.AddFontFile(file);
                foreach (FontFamily family in collection.Families)
                {
                    List<string> files;
                    if (!filesByFamily.TryGetValue(family.Name, out files))
                    {
                        files = new List<string>();
                        filesByFamily[family.Name] = files;
                    }
                    files.Add(file);
                }
            }
        }
        catch (ArgumentException)
        {
            // Not a font file the framework reads.
        }
        catch (FileNotFoundException)
        {
            // Removed while scanning, or not a font file.
        }
        catch (ExternalException)
        {
            // Not a font file the framework reads.
        }
    }

    /// <summary>
    /// The installed face of the family closest to the style (see FontFamilyGroup.FindStyle). A
    /// family that is not installed is replaced by the one the system substitutes for it, then by
    /// the substitute family when one is given, then by the generic sans serif family; null when
    /// none of them is installed.
    /// </summary>
    public FontMetrics2 GetFontFromName(string familyName, FontStyle style, string substitute)
    {
        string resolved = ResolveFamily(familyName);
        if (resolved == null && !string.IsNullOrEmpty(substitute))
        {
            resolved = ResolveFamily(substitute);
        }
        if (resolved == null)
        {
            resolved = ResolveFamily(FontFamily.GenericSansSerif.Name);
        }
        if (resolved == null)
        {
            return null;
        }
        return GetGroup(resolved).FindStyle(style, false);
    }

    /// <summary>
    /// The face of the family and style at the size in points, or null when no family is found.
    /// </summary>
    public FontInfo GetFont(string familyName, float size, FontStyle style, bool capitals)
    {
        FontMetrics2 metrics = GetFontFromName(familyName, style, string.Empty);
        if (metrics == null)
        {
            return null;
        }
        return new FontInfo(size, style, metrics, capitals);
    }

    /// <summary>
    /// The installed family of that name, or of the name the framework gives the family it uses
    /// for it; null when neither has a font file.
    /// </summary>
    private string ResolveFamily(string familyName)
    {
        if (string.IsNullOrEmpty(familyName))
        {
            return null;
        }
        lock (groups)
        {
            if (filesByFamily.ContainsKey(familyName))
            {
                return familyName;
            }
        }
        try
        {
            using (FontFamily family = new FontFamily(familyName))
            {
                return filesByFamily.ContainsKey(family.Name) ? family.Name : null;
            }
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    private FontFamilyGroup GetGroup(string familyName)
    {
        lock (groups)
        {
            FontFamilyGroup group;
            if (!groups.TryGetValue(familyName, out group))
            {
                group = CreateGroup(familyName);
                groups[familyName] = group;
            }
            return group;
        }
    }

    /// <summary>
    /// One face for each style the framework has for the family.
    /// </summary>
    private FontFamilyGroup CreateGroup(string familyName)
    {
        FontFamilyGroup group = new FontFamilyGroup(familyName);
        using (FontFamily family = new FontFamily(familyName))
        {
            foreach (FontStyle style in FaceStyles)
            {
                if (family.IsStyleAvailable(style))
                {
                    group.AddStyle(CreateFace(family, style));
                }
            }
        }
        return group;
    }

    /// <summary>
    /// Metrics in font units: the em height, the cell ascent and descent (kept as the two
    /// bearings) and the line spacing (kept as the advance), with the advances of the measured
    /// characters.
    /// </summary>
    private FontMetrics2 CreateFace(FontFamily family, FontStyle style)
    {
        FontMetrics2 face = new FontMetrics2();
        NameTable2 names = new NameTable2();
        string fullName = style == FontStyle.Regular ? family.Name : family.Name + " " + style.ToString().Replace(",", string.Empty);
        names.SetName(NameId.FamilyName, 1033, family.Name);
        names.SetName(NameId.SubfamilyName, 1033, style.ToString());
        names.SetName(NameId.FullName, 1033, fullName);
        names.SetName(NameId.PostScriptName, 1033, fullName.Replace(" ", "-"));
        face.ReadNameTable(names);
        face.SetStyle(style);
        face.SetHeight(family.GetEmHeight(style));
        face.SetLeftBearing(family.GetCellAscent(style));
        face.SetRightBearing(family.GetCellDescent(style));
        face.SetAdvance(family.GetLineSpacing(style));
        face.SetCharMap(MeasureAdvances(family, style));
        face.SetFontFile(new StringFontSource(FindFile(family.Name, style)));
        return face;
    }

    /// <summary>
    /// Advances at a size of one em in pixels, so a pixel is a font unit. The characters the face
    /// draws nothing for keep the advance the framework measures for them.
    /// </summary>
    private static GlyphMap MeasureAdvances(FontFamily family, FontStyle style)
    {
        GlyphMap map = new GlyphMap(false);
        using (Font font = new Font(family, family.GetEmHeight(style), style, GraphicsUnit.Pixel))
        using (Bitmap bitmap = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
        {
            graphics.PageUnit = GraphicsUnit.Pixel;
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            foreach (int[] range in MeasuredRanges)
            {
                for (int code = range[0]; code <= range[1]; code++)
                {
                    char character = (char)code;
                    float advance = graphics.MeasureString(character.ToString(), font, PointF.Empty, format).Width;
                    map.AddGlyph(new GlyphMetrics2(character, 0, (int)Math.Round(advance), 0));
                }
            }
        }
        return map;
    }

    /// <summary>
    /// The file of the family whose own style, read from the file by SixLabors.Fonts, is just
    /// this style, else the family's first file in path order.
    /// </summary>
    private string FindFile(string familyName, FontStyle style)
    {
        List<string> files = new List<string>(filesByFamily[familyName]);
        files.Sort(StringComparer.Ordinal);
        foreach (string file in files)
        {
            if (GetFileStyle(file) == style)
            {
                return file;
            }
        }
        return files[0];
    }

    /// <summary>
    /// The style of the font file, or null for a file SixLabors.Fonts does not read as one font
    /// (a collection, for one).
    /// </summary>
    private static FontStyle? GetFileStyle(string file)
    {
        try
        {
            // Its styles are numbered as the framework's: Bold 1, Italic 2, both 3.
            return (FontStyle)(int)SixLabors.Fonts.FontDescription.LoadDescription(file).Style;
        }
        catch (SixLabors.Fonts.InvalidFontFileException)
        {
            return null;
        }
        catch (IOException)
        {
            return null;
        }
    }
}
