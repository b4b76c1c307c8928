/*
 * Parses a counted block with an offset index from the reader into a RowData. It records the start
 * position and a 16-bit count. When the count is positive it reads an offset size, count+1 offsets
 * and the data bytes they span. Last it records the end position.
 */
namespace Aspose.Xps
{
    internal sealed class SegmentWriter
    {
        private SubStreamReader reader;
        public SegmentWriter(SubStreamReader reader)
        {
            this.reader = reader;
        }
        internal void WriteTo(RowData index)
        {
            index.SetStart(reader.GetPosition());
            index.SetCount((int)reader.ReadUInt16Checked());
            if (index.GetCount() > 0)
            {
                index.SetOffsetSize(reader.ReadByteChecked());
                index.SetOffsets(new int[index.GetCount() + 1]);
                int i;
                for (i = 0; i <= index.GetCount(); i++)
                {
                    index.GetOffsets()[i] = reader.ReadUnsigned((int)index.GetOffsetSize());
                    // Offsets are 1-based and must never decrease, otherwise InvalidDataException
                    // is thrown. Equal neighbours mark an empty entry.
                    if (index.GetOffsets()[i] < 1 || (i > 0 && index.GetOffsets()[i] < index.GetOffsets()[i - 1]))
                    {
                        throw new System.IO.InvalidDataException();
                    }
                }
                // Data length is the last offset minus 1: count 2 with offsets 1, 4, 6 reads 5
                // bytes.
                int dataLength = index.GetOffsets()[index.GetOffsets().Length - 1] - 1;
                index.SetData(new byte[dataLength]);
                for (int j = 0; j < index.GetData().Length; j++)
                {
                    index.GetData()[j] = reader.ReadByte();
                }
            }
            // End is the position of the last byte consumed; with count 0 only the two count bytes
            // were read.
            index.SetEnd(reader.GetPosition() - 1L);
        }
    }
}
