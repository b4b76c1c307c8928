/*
 * Format 14 subtable that maps no code: every code gives the missing glyph, its language is 0, and
 * it offers no enumerator. The wrapper slices its bytes from the whole map, using the 32-bit
 * length read two bytes past the subtable's offset.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Character map subtable of format 14.
/// </summary>
internal sealed class CmapFormat14 : CmapSubtable
{
    protected CmapFormat14(ByteSource source, FontLoadOptions options) : base(source, 14, options)
    {
    }

    public override int GetGlyph(int code)
    {
        return FontConstants.MissingGlyph;
    }

    public override int GetLanguage()
    {
        return 0;
    }

    public override EnumeratorBase<int> CreateEnumerator()
    {
        // Callers get null here, not an empty enumerator, so they must check for it before walking
        // codes.
        return null;
    }

    internal sealed class CmapFormat14Wrapper : CmapSubtable.CmapSubtableBase
    {
        internal CmapFormat14Wrapper(BigEndianWriter data, int offset, FontLoadOptions options)
            : base(data == null ? null : (BigEndianWriter)data.Slice(offset, data.ReadUInt32AsInt(offset + 2)), CmapFormat.Format14, options)
        {
        }

        internal CmapFormat14Wrapper(ByteSource data, int offset, FontLoadOptions options)
            : base(data == null ? null : (ByteSource)data.Slice(offset, data.ReadUInt32AsInt(offset + 2)), CmapFormat.Format14, options)
        {
        }

        protected override CmapSubtable CreateSubtable(ByteSource data)
        {
            return new CmapFormat14(data, GetId());
        }
    }
}
