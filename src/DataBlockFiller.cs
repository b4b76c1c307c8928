/// <summary>
/// Copies a CFF font's raw FD-select data into a sink. It seeks to the offset in the default
/// style's top dictionary and stores the format byte. It then reads a body whose length depends on
/// that format.
/// </summary>
internal sealed class DataBlockFiller
{
    private SubStreamReader reader;
    private CffFont font;
    public DataBlockFiller(CffFont font, SubStreamReader reader)
    {
        this.reader = reader;
        this.font = font;
    }
    public void FillBlock(TableSink sink)
    {
        this.reader.Seek(this.font.GetDefaultStyle().GetTopDict().FdSelectOffset);
        sink.SetFormat(this.reader.ReadByte());
        int size = 0;
        byte format = sink.GetFormat();
        // Any format other than 0 or 3 leaves size at 0, so only the format byte is stored.
        switch (format)
        {
            case 0:
            {
                size = ((FontFile3)this.font).GetGlyphCount();
                break;
            }

            case 3:
            {
                // The range count itself is read but not stored. Each range takes 3 bytes and 2
                // more follow, so 2 ranges give 8 bytes.
                size = this.reader.ReadUInt16Checked() * 3 + 2;
                break;
            }
        }
        sink.SetData(new byte[size]);
        for (int i = 0; i < sink.GetData().Length; i++)
        {
            sink.GetData()[i] = this.reader.ReadByte();
        }
    }
}
