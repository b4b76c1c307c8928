/*
 * Reads a record header found at its offset and the CmapTable2 payload behind it, then exposes
 * that payload and a 16-bit flags value.
 */
namespace Aspose.Xps
{
    internal sealed class IndirectObjectEntry : ShapeElement
    {
        private CmapTable2 payload;
        private ushort flags;
        internal IndirectObjectEntry(long position, int length)
            : base(position, length)
        {
        }
        public CmapTable2 GetPayload()
        {
            return payload;
        }
        public ushort GetFlags()
        {
            return flags;
        }
        [System.Runtime.CompilerServices.SpecialName]
        internal override string Describe()
        {
            return StringTable.Lookup(-823277010);
        }
        internal override void ReadBody(BinaryInput input)
        {
            // Seeks to two bytes past the entry offset only when the reader is not already there.
            // The body holds a 16-bit length, then 16-bit flags.
            if (input.GetPosition() != (long)(ulong)(offset + 2u))
            {
                input.SetPosition((long)(offset + 2u));
            }
            int length = input.ReadUInt16();
            flags = input.ReadUInt16();
            // The payload gets the entry offset and the length just read, not the constructor's
            // length.
            payload = BinaryRecord.ReadRecord<CmapTable2>(new CmapTable2((long)offset, (long)length), input);
        }
    }
}
