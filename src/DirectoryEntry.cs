using System;
using System.IO;
using System.Text;

/// <summary>
/// One 128-byte entry of a compound file directory: a UTF-16 name of at most 31 characters, the
/// object type, the left, right and child links (uint.MaxValue for none), the class id, the first
/// sector and the size.
/// </summary>
internal sealed class DirectoryEntry
{
    private const uint NoLink = uint.MaxValue;

    private string name;
    private EntryKind kind;
    private uint leftSiblingId = NoLink;
    private uint rightSiblingId = NoLink;
    private uint childId = NoLink;
    private Guid classId;
    private uint startSector;
    private long size;
    private bool visited;

    /// <summary>
    /// A blank entry, written as padding after the last real one.
    /// </summary>
    public DirectoryEntry()
    {
        name = string.Empty;
        kind = EntryKind.Empty;
    }

    /// <summary>
    /// A storage entry, or the root entry when isRoot is set. Its data starts nowhere until a
    /// mini stream is written.
    /// </summary>
    public DirectoryEntry(string name, bool isRoot, Guid classId)
    {
        this.name = name;
        this.kind = isRoot ? EntryKind.Root : EntryKind.Storage;
        this.classId = classId;
        this.startSector = isRoot ? SectorTable.EndOfChain : 0u;
    }

    public DirectoryEntry(string name, EntryKind kind, long size)
    {
        this.name = name;
        this.kind = kind;
        this.size = size;
    }

    public DirectoryEntry(BinaryReader reader)
    {
        byte[] nameBytes = reader.ReadBytes(64);
        int nameLength = reader.ReadUInt16();
        // The stored length counts the terminating null character.
        name = Encoding.Unicode.GetString(nameBytes, 0, Math.Max(0, Math.Min(nameLength, 64) - 2));
        kind = (EntryKind)reader.ReadByte();
        reader.ReadByte();
        leftSiblingId = reader.ReadUInt32();
        rightSiblingId = reader.ReadUInt32();
        childId = reader.ReadUInt32();
        classId = new Guid(reader.ReadBytes(16));
        reader.ReadUInt32();
        reader.ReadInt64();
        reader.ReadInt64();
        startSector = reader.ReadUInt32();
        // Version 3 files keep only the low 32 bits of the size.
        size = reader.ReadUInt32();
        reader.ReadUInt32();
    }

    public string Name
    {
        get { return name; }
    }

    public EntryKind Kind
    {
        get { return kind; }
    }

    public Guid ClassId
    {
        get { return classId; }
    }

    public uint LeftSiblingId
    {
        get { return leftSiblingId; }
    }

    public uint RightSiblingId
    {
        get { return rightSiblingId; }
        set { rightSiblingId = value; }
    }

    public uint ChildId
    {
        get { return childId; }
        set { childId = value; }
    }

    public uint StartSector
    {
        get { return startSector; }
        set { startSector = value; }
    }

    public long Size
    {
        get { return size; }
        set { size = value; }
    }

    /// <summary>
    /// Set once the entry has been loaded into the tree, so a link cycle is not followed twice.
    /// </summary>
    public bool Visited
    {
        get { return visited; }
        set { visited = value; }
    }

    /// <summary>
    /// Writes the entry in the 128-byte layout it is read from; names longer than 31 characters
    /// are cut.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        byte[] nameBytes = new byte[64];
        int charCount = Math.Min(name.Length, 31);
        Encoding.Unicode.GetBytes(name, 0, charCount, nameBytes, 0);
        writer.Write(nameBytes);
        writer.Write((ushort)(kind == EntryKind.Empty ? 0 : (charCount + 1) * 2));
        writer.Write((byte)kind);
        // Every entry is coloured black.
        writer.Write((byte)1);
        writer.Write(leftSiblingId);
        writer.Write(rightSiblingId);
        writer.Write(childId);
        writer.Write(classId.ToByteArray());
        writer.Write(0u);
        writer.Write(0L);
        writer.Write(0L);
        writer.Write(startSector);
        writer.Write((uint)size);
        writer.Write(0u);
    }
}
