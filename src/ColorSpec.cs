/// <summary>
/// One subroutine of a Type 1 font: its charstring bytes.
/// </summary>
internal sealed class ColorSpec
{
    private byte[] data;

    public ColorSpec()
    {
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
