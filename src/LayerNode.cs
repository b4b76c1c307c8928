/// <summary>
/// Reads the clear-text part of a Type 1 font program, up to where its encrypted part starts: in
/// the segmented binary form that is the end of the first segment, whose length its header gives;
/// in the text form, the first line of hexadecimal digits only.
/// </summary>
internal sealed class LayerNode : FontProgramReader
{
    private int start;
    private int end;

    public LayerNode(DataBlock block) : base(block)
    {
    }

    /// <summary>
    /// Reads the clear text; a segment header is skipped.
    /// </summary>
    public void Parse()
    {
        start = IsSegmented(data) ? 6 : 0;
        int length;
        ReadChecked(start, out length);
    }

    /// <summary>
    /// Where the clear text ends, which is where the encrypted part starts.
    /// </summary>
    public int GetLength()
    {
        return end;
    }

    public override void Reset()
    {
        end = data.Length;
        if (IsSegmented(data))
        {
            end = System.Math.Min(data.Length, 6 + (data[2] | data[3] << 8 | data[4] << 16 | data[5] << 24));
        }
        base.Reset();
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (index >= end || (!IsSegmented(data) && IsHexLine(index)))
        {
            end = index;
            position = index;
            return new byte[0];
        }
        return base.FindMatch(index, out position);
    }

    /// <summary>
    /// True when the data opens with the header of a clear-text segment: 128, 1 and a
    /// little-endian length.
    /// </summary>
    private static bool IsSegmented(byte[] data)
    {
        return data.Length >= 6 && data[0] == 128 && data[1] == 1;
    }

    /// <summary>
    /// True at the start of a line that holds at least four hexadecimal digits and nothing else.
    /// </summary>
    private bool IsHexLine(int index)
    {
        if (index == 0 || (data[index - 1] != 10 && data[index - 1] != 13))
        {
            return false;
        }
        int count = 0;
        for (int i = index; i < data.Length && data[i] != 10 && data[i] != 13; i++)
        {
            if (!StyleCollection.IsHexDigit(data[i]))
            {
                return false;
            }
            count++;
        }
        return count >= 4;
    }
}
