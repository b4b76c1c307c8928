using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Represents a versioned font table.
/// </summary>
internal sealed class Os2Table2 : ByteBackedFontTable
{
  /// <summary>
  /// 0x00010000 or 0x00005000.
  /// </summary>
  public int Version;
  public ushort XAvgCharWidth;
  public ushort UsWeightClass;
  public ushort UsWidthClass;
  public ushort FsType;
  public ushort YSubscriptXSize;
  public ushort YSubscriptYSize;
  public ushort YSubscriptXOffset;
  public ushort YSubscriptYOffset;
  public ushort YSuperscriptXSize;
  public ushort YSuperscriptYSize;
  public ushort YSuperscriptXOffset;
  public ushort YSuperscriptYOffset;
  /// <summary>
  /// Value stored at offset 26.
  /// </summary>
  private ushort strikeoutSize;
  /// <summary>
  /// Value stored at offset 28.
  /// </summary>
  private ushort strikeoutPosition;
  /// <summary>
  /// Initializes a new instance of the <see cref="Os2Table2"/> class.
  /// </summary>
  public Os2Table2(byte[] tableData)
    : base(ByteBackedTableTag.ert, tableData)
  {
    BinaryCursor reader = new BinaryCursor(tableData);
    this.Version = reader.ReadInt32();
    if (this.Version != 0x00005000 && this.Version != 0x00010000)
    {
      throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823267842), this.Version, 0x00005000, 0x00010000));
    }
    this.XAvgCharWidth = reader.ReadUInt16();
    if (this.Version == 0x00010000)
    {
      this.UsWeightClass = reader.ReadUInt16();
      this.UsWidthClass = reader.ReadUInt16();
      this.FsType = reader.ReadUInt16();
      this.YSubscriptXSize = reader.ReadUInt16();
      this.YSubscriptYSize = reader.ReadUInt16();
      this.YSubscriptXOffset = reader.ReadUInt16();
      this.YSubscriptYOffset = reader.ReadUInt16();
      this.YSuperscriptXSize = reader.ReadUInt16();
      this.YSuperscriptYSize = reader.ReadUInt16();
      this.YSuperscriptXOffset = reader.ReadUInt16();
      this.strikeoutSize = reader.ReadUInt16();
      this.strikeoutPosition = reader.ReadUInt16();
      this.YSuperscriptYOffset = reader.ReadUInt16();
    }
    if (tableData.Length != reader.GetPosition())
    {
      throw new System.InvalidOperationException(StringTable.Lookup(-823267929));
    }
  }

  /// <summary>
  /// Gets the value stored at offset 26.
  /// </summary>
  /// <returns></returns>
  public ushort GetStrikeoutSize()
  {
    return this.strikeoutSize;
  }
  /// <summary>
  /// Sets the value stored at offset 26.
  /// </summary>
  /// <returns></returns>
  public void SetStrikeoutSize(ushort value)
  {
    this.WriteUInt16(26, value); // Offset
    this.strikeoutSize = value;
  }

  /// <summary>
  /// Gets the value stored at offset 28.
  /// </summary>
  /// <returns></returns>
  public ushort GetStrikeoutPosition()
  {
    return this.strikeoutPosition;
  }

  /// <summary>
  /// Sets the value stored at offset 28.
  /// </summary>
  /// <returns></returns>
  public void SetStrikeoutPosition(ushort value)
  {
    this.WriteUInt16(28, value); // Offset
    this.strikeoutPosition = value;
  }
}
