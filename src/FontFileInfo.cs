/// <summary>
/// The family and style name a font file gives for itself.
/// </summary>
internal sealed class FontFileInfo
{
    private readonly string name;
    private readonly string styleName;
    private readonly FontData content;

    internal FontFileInfo(string name, string styleName)
    {
        this.name = name;
        this.styleName = styleName;
    }

    /// <summary>
    /// The names of a font file together with the file's bytes.
    /// </summary>
    internal FontFileInfo(string name, string styleName, FontData content) : this(name, styleName)
    {
        this.content = content;
    }

    /// <summary>
    /// The bytes of the font file; null when the names were given without them.
    /// </summary>
    public FontData Content()
    {
        return content;
    }

    public string GetName()
    {
        return name;
    }

    public string GetStyleName()
    {
        return styleName;
    }
}
