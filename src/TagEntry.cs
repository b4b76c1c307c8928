/// <summary>
/// One glyph program of a Type 1 font: the glyph name and its charstring bytes.
/// </summary>
internal sealed class TagEntry
{
    private string name;
    private byte[] data;

    public TagEntry()
    {
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }
}
