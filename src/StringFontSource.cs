using System.IO;

/// <summary>
/// A font file named by its path.
/// </summary>
internal sealed class StringFontSource : FontData
{
    private readonly string path;

    public StringFontSource(string path)
    {
        this.path = path;
    }

    /// <summary>
    /// The path the source was made with.
    /// </summary>
    public string GetName()
    {
        return path;
    }

    /// <summary>
    /// Opens the file for shared reading, so several readers may hold the same font at once.
    /// </summary>
    public override Stream OpenStream()
    {
        return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
    }

    public override bool Exists()
    {
        return File.Exists(path);
    }
}
