sealed class RecordWriter
{
 BigEndianWriter2 writer;
 public RecordWriter ( BigEndianWriter2 writer )
 {
  this.writer = writer;
 }
 /// <summary>
 /// Writes the row at the given position: a 16-bit count, then offset size, offsets and data.
 /// </summary>
 internal void WriteRecord ( RowData row, long position )
 {
  writer.SetPosition(position);
  writer.WriteUInt16Copy((ushort)row.GetCount());
  if (row.GetCount() > 0)
  {
   writer.WriteByteCopy(row.GetOffsetSize());
   // Writes GetCount()+1 offsets, so GetOffsets() must hold one entry past the last item.
   for (int i = 0; i <= row.GetCount(); i++)
   {
    writer.WriteBigEndian((int)row.GetOffsetSize(), row.GetOffsets()[i]);
   }
   for (int j = 0; j < row.GetData().Length; j++)
   {
    writer.WriteByte(row.GetData()[j]);
   }
  }
 }
}
