using System;
using System.IO;

/// <summary>
/// One section of a typed library: its GUID and its bytes, which start with their own length as
/// a 32-bit value.
/// </summary>
internal sealed class LibraryEntry
{
    private readonly Guid id;
    private readonly byte[] data;

    /// <summary>
    /// Reads the section at the reader's position: the length comes first and counts itself.
    /// </summary>
    public LibraryEntry(Guid id, BinaryReader reader)
    {
        this.id = id;
        long start = reader.BaseStream.Position;
        int length = reader.ReadInt32();
        reader.BaseStream.Position = start;
        this.data = reader.ReadBytes(length);
    }

    public Guid GetId()
    {
        return id;
    }

    public byte[] GetData()
    {
        return data;
    }
}
