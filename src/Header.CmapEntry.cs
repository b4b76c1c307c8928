internal sealed partial class Header
{
    private sealed partial class CmapEntry
    {
        /// <summary>
        /// Platform ID of the entry, the one its subtable was made with.
        /// </summary>
        public ushort GetPlatformId()
        {
            return subtable.GetPlatformId();
        }

        /// <summary>
        /// Encoding ID of the entry.
        /// </summary>
        public ushort GetEncodingId()
        {
            return subtable.GetEncodingId();
        }

        /// <summary>
        /// Writes the subtable into data, and its length into dataLength, for the table's writer.
        /// </summary>
        public void SerializeSubtable()
        {
            subtable.Serialize(out data, out dataLength);
        }
    }
}
