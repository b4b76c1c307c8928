using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Represents the Character to Glyph Index Mapping table.
/// </summary>
internal sealed class FontRecord : IBrushRecord
{
  /// <summary>
  /// Array of encoding records.
  /// </summary>
  private PaletteEntry[] subtables;
  /// <summary>
  /// Record index.
  /// </summary>
  private int index;
  /// <summary>
  /// Initializes a new instance of the <see cref="FontRecord"/> class.
  /// </summary>
  internal FontRecord()
  {
  }
  /// <summary>
  /// Initializes the specified reader.
  /// </summary>
  /// <param name="reader">The reader.</param>
  internal void ReadFrom(ExtendedStreamReader reader)
  {
    this.index = reader.ReadInt32();
    reader.ReadInt16();
    int numberOfRecords = (int)reader.ReadInt16(); // numTables

    this.subtables = new PaletteEntry[numberOfRecords];
    for (int i = 0; i < numberOfRecords; ++i)
    {
      this.subtables[i] = new PaletteEntry(reader.ReadInt32()); // Offset
    }
  }

  /// <summary>
  /// Record kind.
  /// </summary>
  ObjectType IBrushRecord.GetObjectType()
  {
    return ObjectType.Palette;
  }
  /// <summary>
  /// Record index.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public int Index()
  {
    return this.index;
  }
  /// <summary>
  /// Record index.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public void SetIndex(int value)
  {
    this.index = value;
  }
  /// <summary>
  /// Array of encoding records.
  /// </summary>
  internal PaletteEntry[] GetSubtables()
  {
    return this.subtables;
  }
}
