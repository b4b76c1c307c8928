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
        start = IsSegmented(dtn) ? 6 : 0;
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
        end = dtn.Length;
        if (IsSegmented(dtn))
        {
            end = System.Math.Min(dtn.Length, 6 + (dtn[2] | dtn[3] << 8 | dtn[4] << 16 | dtn[5] << 24));
        }
        base.Reset();
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (index >= end || (!IsSegmented(dtn) && IsHexLine(index)))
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
        if (index == 0 || (dtn[index - 1] != 10 && dtn[index - 1] != 13))
        {
            return false;
        }
        int count = 0;
        for (int i = index; i < dtn.Length && dtn[i] != 10 && dtn[i] != 13; i++)
        {
            if (!StyleCollection.IsHexDigit(dtn[i]))
            {
                return false;
            }
            count++;
        }
        return count >= 4;
    }
}
