using System.IO;

/// <summary>
/// Walks the records of a Windows metafile and hands each to ReadRecord with the size of its
/// parameters in bytes. Reading goes on while ReadRecord returns true and stops at the end record.
/// </summary>
internal abstract class MetafileRecordReader
{
    private BinaryReader reader;

    /// <summary>
    /// Reads the metafile from the stream's start; a placeable header in front is skipped.
    /// </summary>
    public void Read(Stream stream)
    {
        reader = new BinaryReader(stream);
        stream.Position = 0L;
        if (reader.ReadUInt32() == 0x9AC6CDD7u)
            stream.Position = 22L;
        else
            stream.Position = 0L;
        // The standard header: type, header size in words, version, file size, object count,
        // largest record, and an unused word.
        long start = stream.Position;
        reader.ReadUInt16();
        int headerWords = reader.ReadUInt16();
        stream.Position = start + headerWords * 2L;
        while (stream.Position + 6L <= stream.Length)
        {
            long recordStart = stream.Position;
            long recordSize = reader.ReadUInt32() * 2L;
            MetafileRecordType function = (MetafileRecordType)reader.ReadUInt16();
            if (function == MetafileRecordType.Eof || recordSize < 6L)
                return;
            if (!ReadRecord(function, (int)(recordSize - 6L)))
                return;
            stream.Position = recordStart + recordSize;
        }
    }

    protected BinaryReader GetReader()
    {
        return reader;
    }

    protected abstract bool ReadRecord(MetafileRecordType tag, int size);
}
