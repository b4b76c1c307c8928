using System.IO;

/// <summary>
/// A font as found in a file: the source of its bytes, its names and the font it belongs to.
/// </summary>
internal class FontFace
{
    private readonly FontData data;
    private readonly FontFileInfo info;
    private readonly FontFile2 file;

    internal FontFace(FontData data, FontFileInfo info, FontFile2 file)
    {
        this.data = data;
        this.info = info;
        this.file = file;
    }

    public FontFileInfo Info()
    {
        return info;
    }

    public FontFile2 File()
    {
        return file;
    }

    /// <summary>
    /// A new stream over the font's bytes; the caller disposes it.
    /// </summary>
    public Stream GetStream()
    {
        return data.OpenStream();
    }

    /// <summary>
    /// Where the glyph's outline is read from. A face read from a font file gives the whole file:
    /// the glyph table finds the glyph in it through its 'loca' offsets.
    /// </summary>
    public FontData GetGlyphData(int glyphIndex)
    {
        return data;
    }

    /// <summary>
    /// The face whose glyph records a font written from this face may copy as they are. A face
    /// read from a file is its own base.
    /// </summary>
    public FontFace BaseFace()
    {
        return this;
    }
}
