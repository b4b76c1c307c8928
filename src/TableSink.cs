/// <summary>
/// The glyph-to-font-dictionary selector of a compact font: its format byte and the table bytes
/// after it (for format 3, after the range count).
/// </summary>
internal sealed class TableSink
{
    private byte format;
    private byte[] data = new byte[0];

    public byte GetFormat()
    {
        return format;
    }

    public void SetFormat(byte value)
    {
        format = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    /// <summary>
    /// The font dictionary index of the glyph. Format 0 holds one byte per glyph; format 3 holds
    /// ranges of a 16-bit first glyph and a dictionary byte, closed by a 16-bit sentinel glyph.
    /// A glyph the table does not cover selects dictionary 0.
    /// </summary>
    public byte GetFontDictIndex(int glyph)
    {
        switch (format)
        {
            case 0:
                return glyph >= 0 && glyph < data.Length ? data[glyph] : (byte)0;
            case 3:
                for (int i = 0; i + 4 < data.Length; i += 3)
                {
                    int first = (data[i] << 8) | data[i + 1];
                    int next = (data[i + 3] << 8) | data[i + 4];
                    if (glyph >= first && glyph < next)
                    {
                        return data[i + 2];
                    }
                }
                return 0;
        }
        return 0;
    }
}
