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
}
