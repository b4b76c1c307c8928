using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Contains data which is always located in the beginning of TTF-file
/// and represents its properties. Length is always 54 bytes.
/// </summary>
internal sealed class HeadTable4 : ByteBackedFontTable
{
  /// <summary>
  /// Fixed-point table version number.
  /// </summary>
  public int Version;
  /// <summary>
  /// Fixed-point number. This value is how font is designed to look.
  /// </summary>
  public int FontRevision;
  /// <summary>
  /// Magic number. Must be equal 0x5F0F3CF5.
  /// </summary>
  public uint MagicNumber;
  /// <summary>
  /// Units per em.
  /// </summary>
  public ushort UnitsPerEm;
  /// <summary>
  /// Creation time.
  /// </summary>
  public long Created;
  /// <summary>
  /// Modification time.
  /// </summary>
  public long Modified;
  /// <summary>
  /// Macintosh style.
  /// </summary>
  public ushort MacStyle;
  /// <summary>
  /// Smallest readable size in pixels.
  /// </summary>
  public ushort LowestRecPpem;
  /// <summary>
  /// Font direction hint.
  /// </summary>
  public short FontDirectionHint;
  /// <summary>
  /// Glyph data format.
  /// </summary>
  public short GlyphDataFormat;
  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  private uint checksumAdjustment;
  /// <summary>
  /// Flags.
  /// </summary>
  private ushort flags;
  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  private short xMin;
  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  private short yMin;
  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  private short xMax;
  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  private short yMax;
  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  private short indexToLocFormat;

  /// <summary>
  /// Initializes a new instance of the <see cref="HeadTable4"/> class from the specified data.
  /// </summary>
  /// <param name="tableData">Array of the bytes from the table data.</param>
  public HeadTable4(byte[] tableData)
    : base(ByteBackedTableTag.erq, tableData)
  {
    BinaryCursor reader = new BinaryCursor(tableData);

    // Table version number
    this.Version = reader.ReadInt32(); // Fixed
    if (this.Version != 0x00010000)
    {
      throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823267405), this.Version, 0x00010000));
    }
    // Revision for font.
    this.FontRevision = reader.ReadInt32(); // Fixed
    // Check sum adjustment
    this.SetChecksumAdjustment(0);
    reader.SetPosition(reader.GetPosition() + 4);
    // Magic number. Must be 0x5F0F3CF5
    this.MagicNumber = reader.ReadUInt32();
    if (this.MagicNumber != 0x5F0F3CF5)
    {
        throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823268248), this.MagicNumber, 0x5F0F3CF5));
    }
    // Flags
    this.flags = reader.ReadUInt16();
    // Units per em.
    this.UnitsPerEm = reader.ReadUInt16();

    // Created
    this.Created = reader.ReadInt64(); // Long
    // Modified
    this.Modified = reader.ReadInt64(); // Long
    // Minimum x for all glyph bounding boxes
    this.xMin = reader.ReadInt16(); // SShort
    // Minimum y for all glyph bounding boxes
    this.yMin = reader.ReadInt16(); // SShort
    // Maximum x for all glyph bounding boxes
    this.xMax = reader.ReadInt16(); // SShort
    // Maximum y for all glyph bounding boxes
    this.yMax = reader.ReadInt16(); // SShort
    // Macintosh specific
    this.MacStyle = reader.ReadUInt16();
    // Smallest readable size in pixels
    this.LowestRecPpem = reader.ReadUInt16();
    // Direction hints (See the head table documentation in the OpenType specification).
    this.FontDirectionHint = reader.ReadInt16();
    // Index to loc format
    this.indexToLocFormat = reader.ReadInt16();
    // Glyph data format
    this.GlyphDataFormat = reader.ReadInt16();

    if (tableData.Length != reader.GetPosition())
    {
      throw new System.InvalidOperationException(StringTable.Lookup(-823268315));
    }
  }

  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  public uint GetChecksumAdjustment()
  {
    return this.checksumAdjustment;
  }
  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  public void SetChecksumAdjustment(uint value)
  {
    this.WriteUInt32(8, value); // Offset
    this.checksumAdjustment = value;
  }

  /// <summary>
  /// Flags
  /// Bit 0: Baseline for font at y =0;
  /// Bit 1: Left sidebearing point at x = 0;
  /// Bit 2: Instructions may depend on point size;
  /// Bit 3: Force ppem to integer values for all internal scaler math; may use fractional ppem sizes if this bit is clear;
  /// Bit 4: Instructions may alter advance width (the advance widths might not scale linearly);
  /// Bit 11: Font data is 'lossless; a result of having been subjected
  ///                               to optimizing transformation and/or compression (e.g. compression
  ///                               mechanisms defined by ISO/IEC 14496-18, MicroType Express, WOFF 
  ///                               2.0 or similar) where the original font code tables can be restored
  ///                               without loss in fidelity. The bit should not be set if any flatness
  ///                               has been introduced in glyph outlines js a result of suchrestoration.
  /// </summary>
  public ushort GetFlags()
  {
    return this.flags;
  }
  /// <summary>
  /// Flags
  /// Bit 0: Baseline for font at y =0;
  /// Bit 1: Left sidebearing point at x = 0;
  /// Bit 2: Instructions may depend on point size;
  /// Bit 3: Force ppem to integer values for all internal scaler math; may use fractional ppem sizes if this bit is clear;
  /// Bit 4: Instructions may alter advance width (the advance widths might not scale linearly);
  /// Bit 11: Font data is 'lossless; a result of having been subjected
  ///                               to optimizing transformation and/or compression (e.g. compression
  ///                               mechanisms defined by ISO/IEC 14496-18, MicroType Express, WOFF 
  ///                               2.0 or similar) where the original font code tables can be restored
  ///                               without loss in fidelity. The bit should not be set if any flatness
  ///                               has been introduced in glyph outlines js a result of suchrestoration.
  /// </summary>
  public void SetFlags(ushort value)
  {
    this.WriteUInt16(16, value); // Offset
    this.flags = value;
  }

  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  public short GetXMin()
  {
    return this.xMin;
  }
  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  public void SetXMin(short value)
  {
    this.WriteInt16(36, value); // Offset
    this.xMin = value;
  }

  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  public short GetYMin()
  {
    return this.yMin;
  }
  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  public void SetYMin(short value)
  {
    this.WriteInt16(38, value); // Offset
    this.yMin = value;
  }

  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  public short GetXMax()
  {
    return this.xMax;
  }
  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  public void SetXMax(short value)
  {
    this.WriteInt16(40, value); // Offset
    this.xMax = value;
  }

  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  public short GetYMax()
  {
    return this.yMax;
  }
  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  public void SetYMax(short value)
  {
    this.WriteInt16(42, value); // Offset
    this.yMax = value;
  }

  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  public short GetIndexToLocFormat()
  {
    return this.indexToLocFormat;
  }
  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  public void SetIndexToLocFormat(short value)
  {
    this.WriteInt16(50, value); // Offset
    this.indexToLocFormat = value;
  }

  /// <summary>
  /// Determines whether bit 4 of the flags is set.
  /// </summary>
  /// <returns>True, if bit 4 of the flags is set.</returns>
  public bool IsFlag16Set()
  {
    return (this.GetFlags() & 16) == 16;
  }

  /// <summary>
  /// Sets or clears bit 4 of the flags.
  /// </summary>
  /// <param name="advancedMetrics">True to set the bit.</param>
  public void SetFlag16(bool advancedMetrics)
  {
    if (advancedMetrics)
    {
      this.SetFlags((ushort)(this.GetFlags() | 16));
    }
    else
    {
      this.SetFlags((ushort)(this.GetFlags() & ~16));
    }
  }
}
