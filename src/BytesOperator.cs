using System.Collections.Generic;

/// <summary>
/// Reads a literal name (a slash and the bytes up to the next white space or delimiter) and keeps
/// the bytes of the name without the slash.
/// </summary>
internal sealed class BytesOperator : ReadCheckedBase
{
    private List<byte> bytes;
    private byte[] result;

    public BytesOperator(DataBlock block, ReadCheckedBase parent) : base(block, parent)
    {
        startKeywords = new byte[1][] { new byte[1] { 47 } };
    }

    public byte[] GetBytes()
    {
        return result;
    }

    public override void Reset()
    {
        bytes = new List<byte>();
        result = null;
        base.Reset();
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (IsTokenEnd(data[index]))
        {
            position = index;
            return new byte[0];
        }
        position = -1;
        return null;
    }

    protected override void Accept(int index)
    {
        bytes.Add(data[index]);
        base.Accept(index);
    }

    protected override void Finish()
    {
        result = bytes.ToArray();
        base.Finish();
    }
}
