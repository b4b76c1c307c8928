using System.Collections.Generic;

/// <summary>
/// Format 4 of CMap, where glyph ids are stored.
/// </summary>
internal sealed class Format4Subtable : CharMapBase
{
  /// <summary>
  /// Segment count
  /// </summary>
  private int segmentCount;
  /// <summary>
  /// End character code for each segment, last = 0xFFFF.
  /// </summary>
  private int[] endCodes;
  /// <summary>
  /// Start character code for each segment.
  /// </summary>
  private int[] startCodes;
  /// <summary>
  /// Delta for all character codes in segment.
  /// </summary>
  private int[] idDeltas;
  /// <summary>
  /// Glyph index array.
  /// </summary>
  private int[] glyphIds;
  /// <summary>
  /// Offsets into the glyph index array.
  /// </summary>
  private int[] idRangeOffsets;
  /// <summary>
  /// Language code.
  /// </summary>
  private int language;
  /// <summary>
  /// Binary search range parameter.
  /// </summary>
  internal int SearchRange;
  /// <summary>
  /// Binary search slice parameter.
  /// </summary>
  internal int EntrySelector;
  /// <summary>
  /// Binary search slice parameter.
  /// </summary>
  internal int RangeShift;
  /// <summary>
  /// List of codes, which has different glyph ids.
  /// </summary>
  private SortedList<ushort, ushort> mappings = new SortedList<ushort, ushort>();

  /// <summary>
  /// Initializes a new instance of the <see cref="Format4Subtable"/> class.
  /// </summary>
  /// <param name="owner">Table that encloses the subtable.</param>
  public Format4Subtable(FontOptions owner)
    : base(3, 1, owner)
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="Format4Subtable"/> class.
  /// </summary>
  /// <param name="platformId">Subtable platform ID.</param>
  /// <param name="encodingId">Subtable encoding ID.</param>
  /// <param name="owner">Table that encloses the subtable.</param>
  public Format4Subtable(ushort platformId, ushort encodingId, FontOptions owner)
    : base(platformId, encodingId, owner)
  {
  }

  /// <summary>
  /// Segment count
  /// </summary>
  public int GetSegmentCount()
  {
      return segmentCount;
  }

  /// <summary>
  /// End character code for each segment, last = 0xFFFF.
  /// </summary>
  public int[] GetEndCodes()
  {
    return this.endCodes;
  }

  /// <summary>
  /// Start character code for each segment.
  /// </summary>
  public int[] GetStartCodes()
  {
    return this.startCodes;
  }
  /// <summary>
  /// Reads the concrete sub-table.
  /// </summary>
  [TableLoadAttribute(true)]
  internal override void ReadTable(FontReader reader)
  {
    ushort length = reader.ReadUInt16(); // Length
    language = reader.ReadUInt16();
    segmentCount = (ushort)(reader.ReadUInt16() / 2); // SegCount

    SearchRange = (int)reader.ReadUInt16();
    EntrySelector = (int)reader.ReadUInt16();
    RangeShift = (int)reader.ReadUInt16();
    
    // Read a array of end character codes.
    this.endCodes = new int[segmentCount];
    for (int i = 0; i < this.endCodes.Length; ++i)
    {
      this.endCodes[i] = reader.ReadUInt16(); // EndCount
    }

    // Skip the short that must be zero to align on 32bits boundary.
    reader.ReadUInt16();

    // Read a array of start character codes.
    this.startCodes = new int[segmentCount];
    this.idDeltas = new int[segmentCount];
    this.idRangeOffsets = new int[segmentCount];
    for (int i = 0; i < this.startCodes.Length; ++i)
    {
      this.startCodes[i] = reader.ReadUInt16(); // StartCount
    }

    // Read a array of deltas.
    for (int i = 0; i < this.idDeltas.Length; ++i)
    {
      this.idDeltas[i] = reader.ReadUInt16();
    }

    // Read a array of range offsets.
    for (int i = 0; i < this.idRangeOffsets.Length; ++i)
    {
      this.idRangeOffsets[i] = reader.ReadUInt16();
    }

    // Read a array of glyph indices.
    int glyphIdCount = (length - (8 * segmentCount + 16)) / 2;
    this.glyphIds = new int[glyphIdCount];
    for (int i = 0; i < this.glyphIds.Length; ++i)
    {
      this.glyphIds[i] = reader.ReadUInt16();
    }

    base.ReadTable(reader);
  }
  /// <summary>
  /// Adds a mapping from a character code to a glyph index, unless the code is already mapped.
  /// </summary>
  /// <param name="characterCode">Character code.</param>
  /// <param name="glyphIndex">Glyph index.</param>
  internal override void AddMapping(ushort characterCode, ushort glyphIndex)
  {
      if (!mappings.ContainsKey(characterCode))
      {
        mappings.Add(characterCode, glyphIndex);
      }
  }

  /// <summary>
  /// Returns an immutable encoding dictionary out of the character to glyph mapping.
  /// </summary>
  internal override GlyphMap BuildCharMap(GlyphSource tableDirectory)
  {
      GlyphMap sortedList = new GlyphMap(((CharacterMapTable)GetCharacterMapTable()).HasSymbolSubtable());
      for (int i = 0; i < segmentCount; i++)
      {
          for (int current = startCodes[i]; current <= endCodes[i]; current++)
          {
              int glyphId;

              if (current < 0xffff)
              { // if its the last record
                  glyphId = GetGlyphIndex((char)current);
              }
              else
              {
                  glyphId = 0;
              }

              GlyphInfo locaIndex = tableDirectory.GetGlyph(glyphId);

              GlyphMetrics2 glyph = new GlyphMetrics2((char)current, glyphId, locaIndex.AdvanceWidth, locaIndex.LeftSideBearing);
              sortedList.AddGlyph(glyph);

              // If this character is invalid (because it doesn't have a glyph), replace it
              // with the space character.
              if (glyph.Width() == 0)
              {
                 sortedList.SetDefaultGlyph(glyph);
              }
          }
      }
      
      return sortedList;
  }

  /// <summary>
  /// Save current format to stream
  /// </summary>
  /// <param name="writer">Target stream writer</param>
  internal override void Save(FontWriter writer)
  {
    writer.WriteUInt16(4); // Segment Mapping in Arrays...To Delta Values: Format 4:

    int size = 16 + this.GetSegmentCount() * 8 + this.glyphIds.Length * 2;
    writer.WriteUInt16(size);

    writer.WriteUInt16(this.language);
    writer.WriteUInt16(this.GetSegmentCount() * 2);
    writer.WriteUInt16(this.SearchRange);
    writer.WriteUInt16(this.EntrySelector);
    writer.WriteUInt16(this.RangeShift);

    WriteArray(this.endCodes, writer);
    writer.WriteUInt16(0);
    WriteArray(this.startCodes, writer);
    WriteArray(this.idDeltas, writer);
    WriteArray(this.idRangeOffsets, writer);
    WriteArray(this.glyphIds, writer);
  }

  /// <summary>
  /// Writes all values of the array.
  /// </summary>
  /// <param name="values">Values to write.</param>
  /// <param name="writer">Target stream writer</param>
  private static void WriteArray(int[] values, FontWriter writer)
  {
    foreach (int value in values)
    {
      writer.WriteUInt16(value);
    }
  }

  /// <summary>
  /// Get character from charmap
  /// </summary>
  public override int GetGlyphIndex(char charCode)
  {
    // Find the index for the specified character.
    for (int i = 0; i < this.segmentCount; i++)
    {
      if (charCode <= this.endCodes[i] && this.startCodes[i] <= charCode)
      {
        // Special case if the value of the range offset array is not zero then offset to the array of glyph indices.
        if (this.idRangeOffsets[i] > 0)
        {
          int glyphIndex = this.idRangeOffsets[i] / 2 - (this.segmentCount - i) + (charCode - this.startCodes[i]); // IdRangeOffset[Unicode] / 2 + Distance between end of IdRangeOffset and Glyph Index + Index within Specified Range.
          if (glyphIndex < this.glyphIds.Length)
          {
            return this.glyphIds[glyphIndex];
          }
        }
        else
        {
          return (this.idDeltas[i] + charCode) % 65536; // ((IdDelta[i] + Unicode) % 65536) should equal a glyph index.
        }
      }
      else if (charCode <= this.endCodes[i])
      {
        break;
      }
    }

    return 0;
  }

  /// <summary>
  /// Initializes the format according to the specified selection.
  /// </summary>
  /// <param name="characterGlyphSelection">Sorted array of character to glyph mapping.</param>
  internal void LoadFromMap(SortedList<int, int> characterGlyphSelection)
  {
    // Illegal argument.
    if (characterGlyphSelection.Keys[characterGlyphSelection.Count - 1] != 0xffff)
    {
        throw new System.InvalidOperationException(StringTable.Lookup(-823228659));
    }
    if (characterGlyphSelection.Values[characterGlyphSelection.Count - 1] != 0)
    {
        throw new System.InvalidOperationException(StringTable.Lookup(-823228474));
    }
    this.segmentCount = (ushort)characterGlyphSelection.Count;
    this.SearchRange = 2 << (int)System.Math.Floor(System.Math.Log(this.segmentCount) / System.Math.Log(2));
    this.EntrySelector = (int)(System.Math.Log(this.SearchRange / 2d) / System.Math.Log(2d));
    this.RangeShift = 2 * this.segmentCount - this.SearchRange;
    // Initial array storage.
    this.endCodes = new int[this.segmentCount];
    this.startCodes = new int[this.segmentCount];
    this.idDeltas = new int[this.segmentCount];
    this.idRangeOffsets = new int[this.segmentCount];
    // Set an empty glyph index array.
    this.glyphIds = new int[0];

    // Save all selection information, with each delta equal glyph index minus character code and each offset is empty.
    for (int i = 0; i < characterGlyphSelection.Count; i++)
    {
      int current = characterGlyphSelection.Keys[i];
      int glyphId = characterGlyphSelection.Values[i];
      this.endCodes[i] = current;
      this.startCodes[i] = current;
      this.idDeltas[i] = glyphId - current;
    }
  }
}
