using System.Text;

/// <summary>
/// The sfnt 'name' table: a 6-byte header (format, record count, string storage offset), then
/// 12-byte name records (platform, encoding, language, name id, length, offset into storage).
/// </summary>
internal sealed class NameTableLookup : BinaryReaderBase
{
    private NameTableLookup(FontDataSource record, ByteSource data) : base(record, data)
    {
    }

    /// <summary>
    /// The stored bytes of the name with the given platform, encoding, language and name id, or
    /// null when the table has no such record.
    /// </summary>
    public byte[] GetName(int platformId, int encodingId, int languageId, int nameId)
    {
        int count = BinaryBuffer.ReadUInt16(2);
        int storage = BinaryBuffer.ReadUInt16(4);
        for (int i = 0; i < count; i++)
        {
            int entry = 6 + i * 12;
            if (BinaryBuffer.ReadUInt16(entry) == platformId && BinaryBuffer.ReadUInt16(entry + 2) == encodingId
                && BinaryBuffer.ReadUInt16(entry + 4) == languageId && BinaryBuffer.ReadUInt16(entry + 6) == nameId)
            {
                byte[] name = new byte[BinaryBuffer.ReadUInt16(entry + 8)];
                BinaryBuffer.ReadBytes(storage + BinaryBuffer.ReadUInt16(entry + 10), name, 0, name.Length);
                return name;
            }
        }
        return null;
    }

    /// <summary>
    /// Decodes name bytes stored for the platform and encoding: UTF-16 big-endian for the Unicode
    /// platform (0) and the Windows (3) symbol, BMP and full-repertoire encodings (0, 1, 10),
    /// Mac Roman for Macintosh (1) encoding 0. Other pairs give null.
    /// </summary>
    public static string ReadText(byte[] data, int platformId, int encodingId)
    {
        Encoding encoding = null;
        if (platformId == 0 || (platformId == 3 && (encodingId == 0 || encodingId == 1 || encodingId == 10)))
        {
            encoding = Encoding.BigEndianUnicode;
        }
        else if (platformId == 1 && encodingId == 0)
        {
            encoding = Encoding.GetEncoding(10000);
        }
        return encoding == null ? null : encoding.GetString(data);
    }
}
