/*
 * Holds directory entries in a list addressed by uint index. Entry 0 is the root, and entries
 * point to each other by index. FindByName starts at the root's child and searches the left and
 * right sibling links depth-first. ToPaddedStream serializes all entries in index order.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

internal sealed class NodeStore
{
    private readonly List<DirectoryEntry> m_DirEntries = new List<DirectoryEntry>();

    [System.Runtime.CompilerServices.IndexerName("DirEntry")]
    internal DirectoryEntry this[uint paramIndex]
    {
        get
        {
            return this.m_DirEntries[(int)paramIndex];
        }
        set
        {
            this.m_DirEntries[(int)paramIndex] = value;
        }
    }

    internal int GetCount()
    {
        return m_DirEntries.Count;
    }

    internal void Add(DirectoryEntry paramEntry)
    {
        this.m_DirEntries.Add(paramEntry);
    }

    /// <summary>
    /// Requires the root to exist and its ChildId to pass GetChild, since the search starts from
    /// that entry. Names are compared with string equality, which is ordinal.
    /// </summary>
    internal DirectoryEntry FindByName(string paramName)
    {
        DirectoryEntry entry = GetChild(this[0], this[0].ChildId);
        return FindByName(entry, paramName);
    }

    /// <summary>
    /// Depth-first search through the left sibling link first, then the right sibling link, returning the first entry
    /// whose name matches.
    /// </summary>
    private DirectoryEntry FindByName(DirectoryEntry paramParent, string paramName)
    {
        if (paramParent.Name == paramName)
            return paramParent;

        DirectoryEntry entry = GetChild(paramParent, paramParent.LeftSiblingId);
        if (entry != null)
        {
            DirectoryEntry result = FindByName(entry, paramName);
            if (result != null)
                return result;
        }

        entry = GetChild(paramParent, paramParent.RightSiblingId);
        if (entry != null)
        {
            DirectoryEntry result = FindByName(entry, paramName);
            if (result != null)
                return result;
        }

        return null;
    }

    /// <summary>
    /// Returns null for the uint.MaxValue sentinel, for an index past the end and for an index that
    /// points back at paramParent itself. The last check keeps a self-link from recursing forever.
    /// </summary>
    internal DirectoryEntry GetChild(DirectoryEntry paramParent, uint paramNdx)
    {
        if (paramNdx != uint.MaxValue && paramNdx >= 0 && paramNdx < this.m_DirEntries.Count && paramParent != this[paramNdx])
        {
            return this[paramNdx];
        }
        return null;
    }

    /// <summary>
    /// Entries are written in index order, then blank entries are added until the length is a
    /// multiple of 512. The stream is returned with Position at its end, so a reader must rewind it
    /// first.
    /// </summary>
    internal MemoryStream ToPaddedStream()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
        for (uint i = 0; i < this.m_DirEntries.Count; i++)
        {
            this[i].Write(writer);
        }
        DirectoryEntry entry = new DirectoryEntry();
        while (stream.Length % 512 != 0)
        {
            entry.Write(writer);
        }
        return stream;
    }
}
