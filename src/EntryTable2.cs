/// <summary>
/// Serves a cmap subtable in the format 8 layout. It holds a 32-bit language at byte 8 and a 32-bit
/// group count at byte 8204. From byte 8208 come 12-byte groups of start code, end code and
/// starting glyph. EntryView cuts the subtable out of a larger buffer, using the 32-bit length at
/// offset + 4, and builds an EntryTable2 over that slice. GetGlyph passes the group columns to
/// SearchRanges, and the nested enumerator walks every code of every group in order.
/// </summary>
sealed class EntryTable2 : CmapSubtable
{
 sealed class EntryEnumerator : EnumeratorBase<int>
 {
  int index;
  int current;
  int start;
  int end;
  bool started;
  EntryTable2 owner;
  public EntryEnumerator ( EntryTable2 owner )
  {
   index = 0;
   current = -1;
   this.owner = owner;
  }
  /// <summary>
  /// On first entry to a group, MoveNext loads its start and end codes and yields the start. It
  /// then yields each following code up to and including end. When a group is used up, it moves to
  /// the next group and recurses, returning false once index reaches groupCount. For example,
  /// groups 10–12 and 20–20 yield 10, 11, 12, 20.
  /// </summary>
  public override bool MoveNext ( )
  {
   if (!started)
   {
    if (index >= owner.groupCount)
    {
     return false;
    }
    start = owner.StartCode(index);
    end = owner.EndCode(index);
    current = start;
    started = true;
    return true;
   }
   if (current < end)
   {
    current++;
    return true;
   }
   index++;
   started = false;
   return MoveNext();
  }
  public override int GetCurrent ( )
  {
   return current;
  }
 }
 internal sealed class EntryView : CmapSubtable.CmapSubtableBase
 {
  internal EntryView ( BigEndianWriter data, int offset, FontLoadOptions options ) : base(data == null ? null : (BigEndianWriter)data.Slice(offset, data.ReadUInt32AsInt(offset + 4)), CmapFormat.Format8, options)
  {
  }
  internal EntryView ( ByteSource data, int offset, FontLoadOptions options ) : base(data == null ? null : (ByteSource)data.Slice(offset, data.ReadUInt32AsInt(offset + 4)), CmapFormat.Format8, options)
  {
  }
  protected override CmapSubtable CreateSubtable ( ByteSource data )
  {
   return new EntryTable2(data, GetId());
  }
 }
 int groupCount;
 protected EntryTable2 ( ByteSource data, FontLoadOptions options ) : base(data, 8, options)
 {
  groupCount = BinaryBuffer.ReadUInt32AsInt(8204);
 }
 private int StartCode ( int group )
 {
  // Group g begins at 8208 + 12g; for g = 2 that is byte 8232, and its end code follows 4 bytes
  // later.
  return BinaryBuffer.ReadUInt32AsInt(8208 + group * 12);
 }
 private int EndCode ( int group )
 {
  return BinaryBuffer.ReadUInt32AsInt(8208 + group * 12 + 4);
 }
 public override int GetGlyph ( int rowIndex )
 {
  // Start codes sit at 8208 and end codes at 8212, each with a 12-byte stride, so SearchRanges
  // sees two parallel columns of groupCount entries.
  return BinaryBuffer.SearchRanges(8208, 12, 8212, 12, groupCount, rowIndex);
 }
 public override int GetLanguage ( )
 {
  return BinaryBuffer.ReadUInt32AsInt(8);
 }
 public override EnumeratorBase<int> CreateEnumerator ( )
 {
  return new EntryTable2.EntryEnumerator(this);
 }
}
