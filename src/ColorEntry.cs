/// <summary>
/// One statement read by the font program interpreter: its kind, its first number (int.MinValue
/// until one is read) and its last name or string.
/// </summary>
internal sealed class ColorEntry
{
    private HintKind kind = HintKind.Generic;
    private int value = int.MinValue;
    private byte[] data;

    public HintKind GetKind()
    {
        return kind;
    }

    public void SetKind(HintKind value)
    {
        kind = value;
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int value)
    {
        this.value = value;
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
