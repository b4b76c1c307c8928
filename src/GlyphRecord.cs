using System.IO;

/// <summary>
/// A piece of font data held as one byte view: the common root of sfnt tables and their parts.
/// </summary>
internal abstract class GlyphRecord
{
    /// <summary>
    /// The bytes of this record; every offset read through it is relative to the record's start.
    /// </summary>
    protected ByteSource BinaryBuffer;

    protected GlyphRecord(ByteSource source)
    {
        BinaryBuffer = source;
    }

    /// <summary>
    /// The record's bytes.
    /// </summary>
    public ByteSource GetData()
    {
        return BinaryBuffer;
    }

    /// <summary>
    /// The number of bytes in the record.
    /// </summary>
    public int rbs()
    {
        return BinaryBuffer.Size();
    }

    /// <summary>
    /// The number of bytes WriteTo puts out.
    /// </summary>
    public virtual int GetDataLength()
    {
        return BinaryBuffer.Size();
    }

    /// <summary>
    /// Writes the record's bytes to the stream; returns the number written.
    /// </summary>
    public virtual int WriteTo(StreamWriter writer)
    {
        return BinaryBuffer.WriteTo(writer);
    }

    /// <summary>
    /// Holds the bytes a record is being built from: the read-only view it started with, or
    /// a writable copy once one is asked for.
    /// </summary>
    internal abstract class HandleOwnerBase
    {
        private ByteSource readData;

        private BigEndianWriter writeData;

        protected HandleOwnerBase(BigEndianWriter writer)
        {
            writeData = writer;
        }

        protected HandleOwnerBase(ByteSource source)
        {
            readData = source;
        }

        /// <summary>
        /// Starts from size zeroed bytes.
        /// </summary>
        protected HandleOwnerBase(int size)
        {
            writeData = BigEndianWriter.Allocate(size);
        }

        /// <summary>
        /// The bytes as they stand: the writable copy once there is one, else the starting data.
        /// </summary>
        protected ByteSource GetSource()
        {
            return writeData != null ? writeData : readData;
        }

        /// <summary>
        /// The writable bytes; a builder that started from read-only data gets a copy of it.
        /// </summary>
        protected BigEndianWriter GetWriter()
        {
            if (writeData == null)
            {
                byte[] bytes = new byte[readData == null ? 0 : readData.Size()];
                if (readData != null)
                {
                    readData.ReadBytes(0, bytes, 0, bytes.Length);
                }
                writeData = BigEndianWriter.Wrap(bytes);
            }
            return writeData;
        }
    }
}
