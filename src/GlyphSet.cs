using System.Collections.Generic;

/// <summary>
/// A language system of a script: the indices of the features it uses in the feature list.
/// </summary>
internal sealed class GlyphSet : BinaryRecord
{
    private List<ushort> indices = new List<ushort>();

    internal GlyphSet(long offset) : base(offset)
    {
    }

    /// <summary>
    /// Indices into the feature list, in the order the table lists them.
    /// </summary>
    public ushort[] GetGlyphIndices()
    {
        return indices.ToArray();
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        // The reserved lookup order offset and the required feature index are skipped.
        input.ReadUInt16();
        input.ReadUInt16();
        indices = BinaryRecord.ReadUShortList(input);
    }
}
