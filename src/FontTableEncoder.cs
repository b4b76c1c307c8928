using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Reads and writes character map tables.
/// </summary>
internal sealed class FontTableEncoder
{
  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  private bool strictMode;
  /// <summary>
  /// Indices used when writing.
  /// </summary>
  private System.Collections.Generic.List<int> indices;
  /// <summary>
  /// Initializes a new instance of the <see cref="FontTableEncoder"/> class.
  /// </summary>
  private FontTableEncoder()
  {
  }
  /// <summary>
  /// The size of the header marker.
  /// </summary>
  private static int headerSize = 4;

  /// <summary>
  /// Factory.
  /// </summary>
  /// <returns>New instance.</returns>
  public static FontTableEncoder Create()
  {
    return new FontTableEncoder();
  }

  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  /// <returns></returns>
  public void SetStrictMode(bool value)
  {
    this.strictMode = value;
  }

  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  /// <returns></returns>
  public bool IsStrictMode()
  {
    return this.strictMode;
  }

  /// <summary>
  /// Reads one or more packets from the reader.
  /// </summary>
  public CharMapTable[] ReadAll(System.IO.StreamReader reader)
  {
    if (HasMultipleRecords(reader))
    {
      return this.ReadMultiple(reader);
    }

    return new CharMapTable[] { this.ReadSingle(reader) };
  }

  public CharMapTable.TableBuilder[] ReadRecords(System.IO.StreamReader reader)
  {
    if (HasMultipleRecords(reader))
    {
      return this.ReadMultipleRecords(reader);
    }

    return new CharMapTable.TableBuilder[] { this.ReadSingleRecord(reader) };
  }

  /// <summary>
  /// Reads a packet from the reader.
  /// </summary>
  private CharMapTable ReadSingle(System.IO.StreamReader reader)
  {
    return this.ReadSingleRecord(reader).Build();
    }

  /// <summary>
  /// Reads all the packets from the reader.
  /// </summary>
  private CharMapTable[] ReadMultiple(System.IO.StreamReader reader)
  {
    CharMapTable.TableBuilder[] rawPackets = this.ReadMultipleRecords(reader);
    CharMapTable[] result = new CharMapTable[rawPackets.Length];
    for (int i = 0; i < result.Length; ++i)
    {
      result[i] = rawPackets[i].Build();
    }

    return result;
    }

  /// <summary>
  /// Reads a packet from the reader.
  /// </summary>
  private CharMapTable.TableBuilder ReadSingleRecord(System.IO.StreamReader reader)
  {
    if (this.IsStrictMode())
    {
      throw new System.IO.IOException(StringTable.Lookup(-823312419));
    }

    return CharMapTable.TableBuilder.Read(this, reader);
  }

  /// <summary>
  /// Reads all the packets from the reader.
  /// </summary>
  private CharMapTable.TableBuilder[] ReadMultipleRecords(System.IO.StreamReader reader)
  {
    BigEndianWriter bytes = BigEndianWriter.Allocate((int)reader.BaseStream.Length);
    bytes.FillFrom(reader);
    return ReadMultipleRecordsFromBytes(bytes);
  }

  /// <summary>
  /// Returns true if the stream holds several packets.
  /// </summary>
  private static bool HasMultipleRecords(System.IO.StreamReader reader)
  {
    byte[] temp = new byte[FontTableEncoder.headerSize];
    reader.BaseStream.Read(temp, 0, temp.Length);
    reader.BaseStream.Position -= FontTableEncoder.headerSize;

    return CodePointIds.Ttcf == CodePointIds.FromBytes(temp);
  }

  /// <summary>
  /// Reads the packets from the buffer.
  /// </summary>
  public CharMapTable[] ReadAllFromBytes(byte[] buffer)
  {
    BigEndianWriter bytes = BigEndianWriter.Wrap(buffer);

    if (HasMultipleRecords(bytes))
    {
      return this.ReadMultipleFromBytes(bytes);
    }

    return new CharMapTable[] { this.ReadSingleFromBytes(bytes) };
  }

  /// <summary>
  /// Reads the raw packets from the buffer.
  /// </summary>
  public CharMapTable.TableBuilder[] ReadRecordsFromBytes(byte[] buffer)
  {
    BigEndianWriter bytes = BigEndianWriter.Wrap(buffer);

    if (HasMultipleRecords(bytes))
    {
      return this.ReadMultipleRecordsFromBytes(bytes);
    }

    return new CharMapTable.TableBuilder[] { this.ReadRecordAt(bytes, 0) };
  }
  /// <summary>
  /// Reads a packet from the buffer.
  /// </summary>
  /// <param name="bytes">Packet data.</param>
  /// <returns>Parsed packet.</returns>
  private CharMapTable ReadSingleFromBytes(BigEndianWriter bytes)
  {
    return this.ReadRecordAt(bytes, 0).Build();
  }

  /// <summary>
  /// Reads all the packets from the buffer.
  /// </summary>
  private CharMapTable[] ReadMultipleFromBytes(BigEndianWriter bytes)
  {
    CharMapTable.TableBuilder[] rawPackets = this.ReadMultipleRecordsFromBytes(bytes);
    CharMapTable[] result = new CharMapTable[rawPackets.Length];
    for (int i = 0; i < result.Length; ++i)
    {
      result[i] = rawPackets[i].Build();
    }

    return result;
  }

  /// <summary>
  /// Reads a packet at the specified offset.
  /// </summary>
  /// <param name="bytes">Packet data buffer.</param>
  /// <param name="offset">Absolute offset of the data buffer.</param>
  /// <returns>Parsed packet.</returns>
  private CharMapTable.TableBuilder ReadRecordAt(BigEndianWriter bytes, int offset)
  {
    return CharMapTable.TableBuilder.Read(this, bytes, offset);
  }

  /// <summary>
  /// Reads all the packets from the buffer.
  /// </summary>
  private CharMapTable.TableBuilder[] ReadMultipleRecordsFromBytes(BigEndianWriter bytes)
  {
    bytes.ReadUInt32AsInt(0);
    bytes.ReadInt32(FontTableEncoder.headerSize);

    int packetsCount = bytes.ReadUInt32AsInt(8);
    CharMapTable.TableBuilder[] result = new CharMapTable.TableBuilder[packetsCount];
    for (int i = 0, offset = 12; i < packetsCount; ++i, offset += 4)
    {
      int size = bytes.ReadUInt32AsInt(offset);

      result[i] = this.ReadRecordAt(bytes, size);
    }

    return result;
  }

  /// <summary>
  /// Returns true if the buffer holds several packets.
  /// </summary>
  private static bool HasMultipleRecords(ByteSource bytes)
  {
    byte[] temp = new byte[FontTableEncoder.headerSize];
    bytes.ReadBytes(0, temp, 0, temp.Length);

    return CodePointIds.Ttcf == CodePointIds.FromBytes(temp);
  }

  /// <summary>
  /// Writes the table to the specified stream.
  /// </summary>
  /// <param name="raw">The table to write.</param>
  /// <param name="writer">The target's writer.</param>
  public void WriteTo(CharMapTable raw, System.IO.StreamWriter writer)
  {
    raw.Write(writer, this.indices);
  }

  /// <summary>
  /// Sets indices used when writing.
  /// </summary>
  /// <param name="headers">List of indices.</param>
  public void SetIndices(System.Collections.Generic.List<int> headers)
  {
    this.indices = new System.Collections.Generic.List<int>(headers);
  }

  /// <summary>
  /// Creates a new raw packet.
  /// </summary>
  public CharMapTable.TableBuilder CreateRecord()
  {
    return CharMapTable.TableBuilder.Create(this);
  }
}
