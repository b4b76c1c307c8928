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
  writer.WriteUInt16Copy((ushort)row.Count());
  if (row.Count() > 0)
  {
   writer.WriteByteCopy(row.OffsetSize());
   // Writes Count()+1 offsets, so Offsets() must hold one entry past the last item.
   for (int i = 0; i <= row.Count(); i++)
   {
    writer.WriteBigEndian((int)row.OffsetSize(), row.Offsets()[i]);
   }
   for (int j = 0; j < row.Data().Length; j++)
   {
    writer.WriteByte(row.Data()[j]);
   }
  }
 }
}
