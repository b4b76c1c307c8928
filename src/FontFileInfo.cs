/// <summary>
/// The family and style name a font file gives for itself.
/// </summary>
internal sealed class FontFileInfo
{
    private readonly string name;
    private readonly string styleName;

    internal FontFileInfo(string name, string styleName)
    {
        this.name = name;
        this.styleName = styleName;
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
