/*
 * Reads and writes a list of LibraryEntry items in a binary layout. The layout is a header with a
 * format check, an id and a count, then an index of 20-byte records (a 16-byte id and a 4-byte
 * offset each), then the entry data at those offsets. The stream constructor checks the whole
 * index before seeking to each entry. Save writes the same layout and computes each offset from
 * where the data region will begin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class TypedLibrary
{
    #region Fields
    private Guid id = Guid.Empty;
    private readonly List<LibraryEntry> entries = new List<LibraryEntry>();
    #endregion

    #region Constructors and Destructors
    public TypedLibrary()
    {
    }

    /// <summary>
    /// The stream must support seeking, because Position is set. A nonzero second ushort throws
    /// NotSupportedException. A count that couldn't fit in the remaining bytes at 20 per record, or
    /// an offset outside the stream, throws InvalidDataException before any entry is read.
    /// </summary>
    public TypedLibrary(Stream stream)
    {
        stream.Position = 0L;
        BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
        binaryReader.ReadUInt16();
        if (binaryReader.ReadUInt16() != 0)
        {
            throw new NotSupportedException(StringTable.Lookup(-823230029));
        }
        binaryReader.ReadUInt32();
        this.id = new Guid(binaryReader.ReadBytes(16));
        int capacity = binaryReader.ReadInt32();
        if (capacity < 0 || capacity > (stream.Length - stream.Position) / 20)
        {
            throw new InvalidDataException();
        }
        Guid[] guids = new Guid[capacity];
        var ints = new int[capacity];
        for (int i = 0; i < capacity; ++i)
        {
            guids[i] = new Guid(binaryReader.ReadBytes(16));
            ints[i] = binaryReader.ReadInt32();
            if (ints[i] < 0 || ints[i] > stream.Length)
            {
                throw new InvalidDataException();
            }
        }
        int j = 0;
        while (j < capacity)
        {
            // Entries are read in index order, each from its absolute offset, whatever order the
            // data has in the stream.
            binaryReader.BaseStream.Position = ints[j];
            this.entries.Add(new LibraryEntry(guids[j], binaryReader));
            ++j;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Offsets are absolute stream positions. Written from position 0, the header is 28 bytes, so
    /// with 2 entries the data starts at 28 + 40 = 68, and the second offset is 68 plus the length
    /// of the first entry's data.
    /// </summary>
    public void Save(Stream stream)
    {
        BinaryWriter binaryWriter = new BinaryWriter(stream, Encoding.Unicode);
        binaryWriter.Write((ushort)65534);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(131333u);
        binaryWriter.Write(this.id.ToByteArray());
        binaryWriter.Write(this.entries.Count);
        int num = (int)stream.Position + 20 * this.entries.Count;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            for (int i = 0; i < this.entries.Count; ++i)
            {
                LibraryEntry item = this.entries[i];
                binaryWriter.Write(item.GetId().ToByteArray());
                binaryWriter.Write(num + (int)memoryStream.Length);
                byte[] dataToBin = item.GetData();
                memoryStream.Write(dataToBin, 0, dataToBin.Length);
            }
            // Only Length bytes are copied, because GetBuffer can return an array larger than the
            // data written.
            stream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }
    }

    /// <summary>
    /// The live list is returned, so adding or removing items changes what Save writes.
    /// </summary>
    public List<LibraryEntry> GetEntries()
    {
        return entries;
    }
    #endregion
}
