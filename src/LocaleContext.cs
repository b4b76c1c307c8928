using System;
using System.Collections.Generic;

/// <summary>
/// The binary entries of a scene document (embedded fonts, images, glyph outlines), kept by index.
/// A writer adds them while it writes the markup and puts them out after the node tree; a reader
/// gets them from the document's own pass over those entries before it reads the markup.
/// </summary>
internal sealed class LocaleContext
{
    private readonly LocaleProvider owner;
    private readonly Dictionary<int, byte[]> entries = new Dictionary<int, byte[]>();

    public LocaleContext(LocaleProvider owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// Stores the bytes under the next free index and returns that index.
    /// </summary>
    public int Add(byte[] data)
    {
        int index = entries.Count;
        while (entries.ContainsKey(index))
        {
            index++;
        }
        entries.Add(index, data);
        return index;
    }

    /// <summary>
    /// Stores the bytes read for the given index; a repeated index keeps the last bytes.
    /// </summary>
    public void Add(int index, byte[] data)
    {
        entries[index] = data;
    }

    /// <summary>
    /// The bytes stored under the index; an index the document does not hold throws.
    /// </summary>
    public byte[] GetData(int index)
    {
        return entries[index];
    }

    /// <summary>
    /// Writes the entries element with one base64 entry per index, in index order.
    /// </summary>
    public void WriteAll(SceneMarkupWriter output)
    {
        List<int> indexes = new List<int>(entries.Keys);
        indexes.Sort();
        output.StartElement(StringTable.Lookup(-823215220));
        foreach (int index in indexes)
        {
            output.StartElement(StringTable.Lookup(-823215172));
            output.WriteAttribute(StringTable.Lookup(-823322703), index.ToString(owner.Culture));
            output.WriteText(Convert.ToBase64String(entries[index]));
            output.EndElement();
        }
        output.EndElement();
    }
}
