/// <summary>
/// Free text a font program carries about itself.
/// </summary>
internal sealed class FontRemarks
{
    private string text;

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
}
