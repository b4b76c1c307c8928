/// <summary>
/// Record reader that keeps the DIB file built from a StretchDib record as Payload, and returns
/// true only for SetWindowOrg and SetWindowExt records.
/// </summary>
internal sealed class BinaryRecordReader : MetafileRecordReader
{
    private byte[] payload;

    public BinaryRecordReader()
    {
    }

    protected override bool ReadRecord(MetafileRecordType tag, int size)
    {
        switch (tag)
        {
            case MetafileRecordType.StretchDib:
                // Skips the 22 bytes before the bitmap data, leaving size - 22 bytes for it.
                GetReader().BaseStream.Position += 22L;
                int num = size - 22;
                payload = ImageInspector.BuildDibFile(GetReader(), num);
                return false;
            case MetafileRecordType.SetWindowOrg:
            case MetafileRecordType.SetWindowExt:
                return true;
            default:
                return false;
        }
    }

    internal byte[] Payload()
    {
        return payload;
    }
}
