/// <summary>
/// Reads a font of one kind from the description of its source files. Each kind has its own
/// loader; GetLoader picks it.
/// </summary>
internal abstract class StyleLoaderBase
{
    /// <summary>
    /// The loader for fonts of the kind. Only Type 1 fonts (a font program with its metrics file)
    /// have a loader here; any other kind throws fm.
    /// </summary>
    public static StyleLoaderBase GetLoader(FontKind kind)
    {
        if (kind == FontKind.Type1)
        {
            return new StyleLoader();
        }
        throw new UnsupportedFontKindException();
    }

    /// <summary>
    /// Reads the font the source describes.
    /// </summary>
    public abstract FontFile3 Load(FontFile4 source);
}
