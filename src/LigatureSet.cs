using System.Collections.Generic;

/// <summary>
/// The ligatures that start with one glyph: a count and one offset per ligature, relative to this
/// set's start. Each ligature is its glyph, a component count and the components after the first.
/// </summary>
internal sealed class LigatureSet : BinaryRecord
{
    private readonly List<ushort> glyphs = new List<ushort>();

    private readonly List<ushort[]> components = new List<ushort[]>();

    internal LigatureSet(long baseOffset, long relativeOffset) : base(baseOffset, relativeOffset)
    {
    }

    public int GetCount()
    {
        return glyphs.Count;
    }

    /// <summary>
    /// The glyph that replaces the components of ligature index.
    /// </summary>
    public ushort GetGlyph(int index)
    {
        return glyphs[index];
    }

    /// <summary>
    /// The components that must follow the first glyph, in order; the first glyph is not listed.
    /// </summary>
    public ushort[] GetComponents(int index)
    {
        return components[index];
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        // All offsets are read before any ligature, because reading one moves the input away.
        List<ushort> offsets = BinaryRecord.ReadUShortList(input);
        for (int i = 0; i < offsets.Count; i++)
        {
            input.Seek((long)(offset + offsets[i]));
            glyphs.Add(input.ReadUInt16());
            int count = input.ReadUInt16();
            ushort[] rest = new ushort[count > 0 ? count - 1 : 0];
            for (int j = 0; j < rest.Length; j++)
            {
                rest[j] = input.ReadUInt16();
            }
            components.Add(rest);
        }
    }
}
