/// <summary>
/// A TrueType font. Its PostScript name is its name without spaces, as PostScript names may not
/// hold any.
/// </summary>
internal partial class FontFile2
{
    private string name;
    private string vendor;

    public FontFile2()
    {
    }

    public void SetName(string value)
    {
        name = value;
    }

    public void SetVendor(string value)
    {
        vendor = value;
    }

    public string GetPostScriptName()
    {
        return name == null ? null : name.Replace(" ", string.Empty);
    }
}
