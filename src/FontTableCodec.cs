internal sealed partial class FontTableCodec {
 /// <summary>
 /// The raw glyph and push arrays are kept beside their cursors: composite payloads are
 /// block-copied from glyphData, and push codes are peeked in pushData without advancing.
 /// </summary>
 private byte[] glyphData;
 private byte[] pushData;
 private byte[] instructionData;
 /// <summary>
 /// Each cursor advances on its own; one glyph takes its outline from the glyph stream, its push
 /// values from the push stream and its instruction bytes from the instruction stream.
 /// </summary>
 private BinaryCursor glyphReader;
 private BinaryCursor pushReader;
 private BinaryCursor instructionReader;

 public FontTableCodec(byte[] glyphStream, byte[] pushStream, byte[] instructionStream) {
  glyphData = glyphStream;
  pushData = pushStream;
  instructionData = instructionStream;
  glyphReader = new BinaryCursor(glyphStream);
  pushReader = new BinaryCursor(pushStream);
  instructionReader = new BinaryCursor(instructionStream);
 }

 /// <summary>
 /// Reads all glyphs, then picks the offset width: short offsets hold offset/2 in 16 bits, so a
 /// total whose half exceeds 65535 (131072 bytes or more) needs long offsets.
 /// </summary>
 public FontTableCodec.TableResult BuildTable(int glyphCount, GlyphMetrics metrics) {
  FontTableCodec.GlyphRecord[] glyphs = ReadGlyphs(glyphCount);
  uint offset = 0u;
  bool useLongOffsets = false;
  for (int index = 0; index < glyphCount; index++) {
   if (offset / 2u > 65535u) {
    useLongOffsets = true;
    break;
   }
   // Each glyph is padded to a multiple of 4, e.g. 13 bytes count as 16.
   offset += (uint)((glyphs[index].GetSize() + 3) & -4);
  }
  // The loop tests before adding, so this catches the total after the last glyph.
  if (offset / 2u > 65535u) {
   useLongOffsets = true;
  }
  return CreateResult(glyphs, useLongOffsets, metrics);
 }

 /// <summary>
 /// Seeds every aggregate from glyphs[0] and then folds in the rest, so the array must hold at
 /// least one glyph.
 /// </summary>
 private FontTableCodec.TableResult CreateResult(FontTableCodec.GlyphRecord[] glyphs, bool useLongOffsets, GlyphMetrics metrics) {
  FontTableCodec.GlyphRecord glyph = glyphs[0];
  FontTableCodec.TableResult result = new FontTableCodec.TableResult();
  result.GlyphData = BuildGlyphData(glyphs);
  result.UseLongOffsets = useLongOffsets;
  result.OffsetData = BuildOffsets(useLongOffsets, glyphs);
  result.MaxX = glyph.MaxX;
  result.MaxY = glyph.MaxY;
  result.MinX = glyph.MinX;
  result.MinY = glyph.MinY;
  result.MaxDataLength = (ushort)glyph.Hints.Length;
  FontTableCodec.CompositeGlyph composite = glyph as FontTableCodec.CompositeGlyph;
  if (composite != null) {
   result.MaxComponentCount = composite.ComponentCount;
  }
  short leftBearing = metrics.GetLeftSideBearing(0);
  ushort advance = metrics.GetAdvanceWidth(0);
  // For advance 600, left bearing 50 and x range 50 to 500, the right bearing is 600 - 50 - 450 =
  // 100 and the extent is 50 + 450 = 500.
  short rightBearing = (short)(advance - leftBearing - (glyph.MaxX - glyph.MinX));
  short extent = (short)(leftBearing + (glyph.MaxX - glyph.MinX));
  result.MinLeft = leftBearing;
  // MaxTop holds the largest advance width and MaxBottom the largest extent.
  result.MaxTop = advance;
  result.MinRight = rightBearing;
  result.MaxBottom = extent;
  for (int index = 1; index < glyphs.Length; index++) {
   glyph = glyphs[index];
   if (glyph.MaxX > result.MaxX) {
    result.MaxX = glyph.MaxX;
   }
   if (glyph.MaxY > result.MaxY) {
    result.MaxY = glyph.MaxY;
   }
   if (glyph.MinX < result.MinX) {
    result.MinX = glyph.MinX;
   }
   if (glyph.MinY < result.MinY) {
    result.MinY = glyph.MinY;
   }
   if (result.MaxDataLength < glyph.Hints.Length) {
    result.MaxDataLength = (ushort)glyph.Hints.Length;
   }
   FontTableCodec.CompositeGlyph compositeGlyph = glyph as FontTableCodec.CompositeGlyph;
   if (compositeGlyph != null && compositeGlyph.ComponentCount > result.MaxComponentCount) {
    result.MaxComponentCount = compositeGlyph.ComponentCount;
   }
   leftBearing = metrics.GetLeftSideBearing(index);
   advance = metrics.GetAdvanceWidth(index);
   rightBearing = (short)(advance - leftBearing - (glyph.MaxX - glyph.MinX));
   extent = (short)(leftBearing + (glyph.MaxX - glyph.MinX));
   if (leftBearing < result.MinLeft) {
    result.MinLeft = leftBearing;
   }
   if (rightBearing < result.MinRight) {
    result.MinRight = rightBearing;
   }
   if (advance > result.MaxTop) {
    result.MaxTop = advance;
   }
   if (extent > result.MaxBottom) {
    result.MaxBottom = extent;
   }
  }
  return result;
 }

 /// <summary>
 /// Sizes the buffer from padded lengths, matching the offsets BuildOffsets computes; WriteTo must
 /// emit exactly GetSize bytes for the two to agree.
 /// </summary>
 private static byte[] BuildGlyphData(FontTableCodec.GlyphRecord[] glyphs) {
  int size = 0;
  foreach (FontTableCodec.GlyphRecord glyph in glyphs) {
   size += (glyph.GetSize() + 3) & -4;
  }
  byte[] data = new byte[size];
  BitWriter2 writer = new BitWriter2(data);
  foreach (FontTableCodec.GlyphRecord glyph in glyphs) {
   glyph.WriteTo(writer);
   int padding = ((glyph.GetSize() + 3) & -4) - glyph.GetSize();
   // Skipping the padding leaves those bytes zero, as the new array starts zeroed.
   writer.SetPosition(writer.GetPosition() + padding);
  }
  return data;
 }

 private static byte[] BuildOffsets(bool useLongOffsets, FontTableCodec.GlyphRecord[] glyphs) {
  // One entry per glyph plus a final entry holding the total length, at 2 or 4 bytes each.
  byte[] data = new byte[(glyphs.Length + 1) * (useLongOffsets ? 4 : 2)];
  BitWriter2 writer = new BitWriter2(data);
  uint offset = 0u;
  for (int index = 0; index <= glyphs.Length; index++) {
   if (useLongOffsets) {
    writer.WriteUInt32(offset);
   } else {
    // The short form stores half the offset; padded sizes 12 and 20 give 0, 6, 16 rather than 0,
    // 12, 32.
    writer.WriteUInt16((ushort)(offset / 2u));
   }
   offset += (uint)(index < glyphs.Length ? (glyphs[index].GetSize() + 3) & -4 : 0);
  }
  return data;
 }

 private FontTableCodec.GlyphRecord[] ReadGlyphs(int count) {
  FontTableCodec.GlyphRecord[] glyphs = new FontTableCodec.GlyphRecord[count];
  for (int index = 0; index < count; index++) {
   // A negative contour count marks a composite glyph.
   short contourCount = glyphReader.ReadInt16();
   if (contourCount >= 0) {
    glyphs[index] = ReadSimpleGlyph(contourCount);
   } else {
    glyphs[index] = ReadCompositeGlyph();
   }
  }
  // All three streams must be consumed exactly, or the glyph count and the data disagree and
  // reading fails.
  if (glyphReader.GetPosition() != glyphReader.GetLength()) {
   throw new System.InvalidOperationException(StringTable.Lookup(-823267469));
  }
  if (pushReader.GetPosition() != pushReader.GetLength()) {
   throw new System.InvalidOperationException(StringTable.Lookup(-823267574));
  }
  if (instructionReader.GetPosition() != instructionReader.GetLength()) {
   throw new System.InvalidOperationException(StringTable.Lookup(-823267368));
  }
  // Rewinding lets ReadGlyphs run again from the start of each stream.
  glyphReader.SetPosition(0);
  pushReader.SetPosition(0);
  instructionReader.SetPosition(0);
  return glyphs;
 }

 private FontTableCodec.CompositeGlyph ReadCompositeGlyph() {
  FontTableCodec.CompositeGlyph glyph = new FontTableCodec.CompositeGlyph();
  glyph.MinX = glyphReader.ReadInt16();
  glyph.MinY = glyphReader.ReadInt16();
  glyph.MaxX = glyphReader.ReadInt16();
  glyph.MaxY = glyphReader.ReadInt16();
  // start marks the first component record so its raw bytes can be copied unchanged into Payload.
  int start = glyphReader.GetPosition();
  ushort flags;
  do {
   glyph.ComponentCount++;
   flags = glyphReader.ReadUInt16();
   // Each record skips the two-byte field after the flags, then 4 argument bytes when flag 1 is
   // set or 2 otherwise.
   glyphReader.SetPosition(glyphReader.GetPosition() + 2);
   if ((flags & 1) == 1) {
    glyphReader.SetPosition(glyphReader.GetPosition() + 4);
   } else {
    glyphReader.SetPosition(glyphReader.GetPosition() + 2);
   }
   // Flag 8 adds 2 transform bytes, else flag 64 adds 4, else flag 128 adds 8; the checks are
   // exclusive in that order.
   if ((flags & 8) == 8) {
    glyphReader.SetPosition(glyphReader.GetPosition() + 2);
   } else if ((flags & 64) == 64) {
    glyphReader.SetPosition(glyphReader.GetPosition() + 4);
   } else if ((flags & 128) == 128) {
    glyphReader.SetPosition(glyphReader.GetPosition() + 8);
   }
  } while ((flags & 32) == 32);
  glyph.Payload = new byte[glyphReader.GetPosition() - start];
  System.Buffer.BlockCopy(glyphData, start, glyph.Payload, 0, glyph.Payload.Length);
  // flags now holds the last component's value, so only its flag 256 decides whether instructions
  // follow.
  if ((flags & 256) == 256) {
   ReadInstructions(glyph);
  }
  return glyph;
 }

 private FontTableCodec.SimpleGlyph ReadSimpleGlyph(short contourCount) {
  FontTableCodec.DeltaPair min = default(FontTableCodec.DeltaPair);
  min.X = 32767;
  min.Y = 32767;
  FontTableCodec.DeltaPair max = default(FontTableCodec.DeltaPair);
  max.X = -32768;
  max.Y = -32768;
  bool hasBounds = false;
  // A contour count of 32767 is a marker: the real count and an explicit bounding box follow, and
  // bounds are then not computed from the points.
  if (contourCount == 32767) {
   contourCount = glyphReader.ReadInt16();
   min.X = glyphReader.ReadInt16();
   min.Y = glyphReader.ReadInt16();
   max.X = glyphReader.ReadInt16();
   max.Y = glyphReader.ReadInt16();
   hasBounds = true;
  }
  FontTableCodec.SimpleGlyph glyph = new FontTableCodec.SimpleGlyph();
  glyph.PointCount = contourCount;
  glyph.EndIndices = new ushort[contourCount];
  ushort pointCount = 0;
  // End indices accumulate the values read; 3 then 4 give EndIndices 3 and 7, and the increment
  // below makes 8 points.
  for (int contour = 0; contour < contourCount; contour++) {
   pointCount += Read255UShort(glyphReader);
   glyph.EndIndices[contour] = pointCount;
  }
  // The extra point is added only when contours or points exist; an empty glyph keeps 0 points and
  // empty per-point arrays.
  if (pointCount > 0 || contourCount > 0) {
   pointCount++;
  }
  glyph.Payload = new byte[pointCount];
  glyph.XDeltas = new short[pointCount];
  glyph.YDeltas = new short[pointCount];
  // All flag bytes precede the coordinate bytes, so every flag is read before any triplet.
  byte[] flags = new byte[pointCount];
  for (int point = 0; point < pointCount; point++) {
   flags[point] = glyphReader.ReadByte();
  }
  FontTableCodec.DeltaPair current = default(FontTableCodec.DeltaPair);
  for (int point = 0; point < pointCount; point++) {
   byte onCurve;
   FontTableCodec.DeltaPair delta = ReadTriplet(flags[point], out onCurve);
   glyph.Payload[point] = onCurve;
   glyph.XDeltas[point] = delta.X;
   glyph.YDeltas[point] = delta.Y;
   // Deltas are relative; current tracks the absolute point that feeds the bounding box.
   current.X += delta.X;
   current.Y += delta.Y;
   if (!hasBounds) {
    if (min.X > current.X) {
     min.X = current.X;
    }
    if (min.Y > current.Y) {
     min.Y = current.Y;
    }
    if (max.X < current.X) {
     max.X = current.X;
    }
    if (max.Y < current.Y) {
     max.Y = current.Y;
    }
   }
  }
  glyph.MinX = min.X;
  glyph.MinY = min.Y;
  glyph.MaxX = max.X;
  glyph.MaxY = max.Y;
  // Only glyphs with contours carry an instruction header in the glyph stream.
  if (contourCount > 0) {
   ReadInstructions(glyph);
  }
  return glyph;
 }

 private void ReadInstructions(FontTableCodec.GlyphRecord glyph) {
  // Both counts come from the glyph stream; push values come from the push stream and code bytes
  // from the instruction stream.
  ushort pushCount = Read255UShort(glyphReader);
  ushort codeSize = Read255UShort(glyphReader);
  byte[] hints;
  if (pushCount > 0) {
   // Hints are the re-encoded push opcodes followed by codeSize instruction bytes.
   byte[] pushes = EncodePushes(ReadPushValues(pushCount));
   hints = new byte[pushes.Length + codeSize];
   int index = 0;
   for (; index < pushes.Length; index++) {
    hints[index] = pushes[index];
   }
   for (; index < hints.Length; index++) {
    hints[index] = instructionReader.ReadByte();
   }
  } else {
   hints = new byte[codeSize];
   for (int index = 0; index < codeSize; index++) {
    hints[index] = instructionReader.ReadByte();
   }
  }
  glyph.Hints = hints;
 }

 /// <summary>
 /// Each EncodePushRun call consumes one run and moves index forward by ref until every value is
 /// emitted.
 /// </summary>
 private byte[] EncodePushes(short[] values) {
  int index = 0;
  System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>();
  while (index < values.Length) {
   result.AddRange(EncodePushRun(ref index, values));
  }
  return result.ToArray();
 }

 /// <summary>
 /// A run holds consecutive values of one kind, set by its first value: all in 0..255 as single
 /// bytes, or all outside it as two-byte words. For 5, 300, -2, 7 the runs are [5], [300, -2] and
 /// [7].
 /// </summary>
 private byte[] EncodePushRun(ref int index, short[] values) {
  bool useWords = false;
  int start = index;
  System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>(values.Length * 2);
  while (index < values.Length) {
   short value = values[index];
   if (!useWords) {
    if (value < 0 || value > 255) {
     if (start != index) {
      break;
     }
     useWords = true;
     AddWord(result, value);
    } else {
     AddByte(result, (byte)value);
    }
   } else {
    if (value >= 0 && value <= 255) {
     break;
    }
    AddWord(result, value);
   }
   index++;
  }
  byte count = (byte)(index - start);
  byte opcode;
  if (useWords) {
   // Up to 8 values fold the count into the opcode, e.g. two words give 185; longer runs use 64 or
   // 65 followed by a count byte.
   opcode = count <= 8 ? (byte)(184 + count - 1) : (byte)65;
  } else {
   opcode = count <= 8 ? (byte)(176 + count - 1) : (byte)64;
  }
  result.Insert(0, opcode);
  if (count > 8) {
   result.Insert(1, count);
  }
  return result.ToArray();
 }

 private static void AddByte(System.Collections.Generic.List<byte> target, byte value) {
  target.Add(value);
 }

 private static void AddWord(System.Collections.Generic.List<byte> target, short value) {
  // Words are big-endian; -2 becomes 0xFF, 0xFE.
  target.Add((byte)(value >> 8 & 255));
  target.Add((byte)(value & 255));
 }

 private short[] ReadPushValues(int count) {
  short[] values = new short[count];
  int index = 0;
  while (index < count) {
   if (pushReader.GetPosition() >= pushData.Length) {
    throw new System.InvalidOperationException();
   }
   // The code byte is only peeked; ordinary values are read again by Read255Short.
   byte code = pushData[pushReader.GetPosition()];
   if (code == 251) {
    // Code 251 expands to A, x, A where A is the value two places back; it needs two earlier
    // values and room for three. After 10, 20 then 251 and 7, the values go on 10, 7, 10.
    if (index < 2 || index + 3 > count) {
     throw new System.InvalidOperationException();
    }
    short repeated = values[index - 2];
    pushReader.SetPosition(pushReader.GetPosition() + 1);
    values[index++] = repeated;
    values[index++] = Read255Short(pushReader);
    values[index++] = repeated;
   } else if (code == 252) {
    // Code 252 expands to A, x, A, y, A and needs room for five.
    if (index < 2 || index + 5 > count) {
     throw new System.InvalidOperationException();
    }
    short repeated = values[index - 2];
    pushReader.SetPosition(pushReader.GetPosition() + 1);
    values[index++] = repeated;
    values[index++] = Read255Short(pushReader);
    values[index++] = repeated;
    values[index++] = Read255Short(pushReader);
    values[index++] = repeated;
   } else {
    values[index++] = Read255Short(pushReader);
   }
  }
  return values;
 }

 private FontTableCodec.DeltaPair ReadTriplet(byte flag, out byte onCurve) {
  onCurve = 0;
  // A clear high flag bit marks an on-curve point; the low 7 bits pick the triplet descriptor.
  if ((flag & 128) == 0) {
   onCurve = (byte)(onCurve | 1);
  }
  TripletTable.CodeDescriptor descriptor = TripletTable.GetDescriptor(flag & 127);
  byte byteCount = (byte)(descriptor.ByteCount - 1);
  int data = 0;
  // ByteCount - 1 bytes are packed big-endian into data.
  for (int index = 0; index < byteCount; index++) {
   data <<= 8;
   data |= glyphReader.ReadByte();
  }
  // X comes from the top XBits and Y from the next YBits, each then offset and optionally negated.
  // With bytes 0x12 0x34 and 8 bits each, X is 18 and Y is 52 before offsets.
  int deltaX = data >> (byteCount * 8 - descriptor.XBits);
  deltaX &= (1 << descriptor.XBits) - 1;
  int deltaY = data >> (byteCount * 8 - descriptor.XBits - descriptor.YBits);
  deltaY &= (1 << descriptor.YBits) - 1;
  deltaX += descriptor.DeltaX;
  deltaY += descriptor.DeltaY;
  if (descriptor.XIsNegative) {
   deltaX = -deltaX;
  }
  if (descriptor.YIsNegative) {
   deltaY = -deltaY;
  }
  return new FontTableCodec.DeltaPair((short)deltaX, (short)deltaY);
 }

 /// <summary>
 /// Codes 0..252 are the value itself; 255 adds 253 and 254 adds 506 to the next byte, and 253
 /// takes the next two bytes big-endian. So 254, 10 gives 516.
 /// </summary>
 private static ushort Read255UShort(BinaryCursor reader) {
  ushort value = 0;
  byte code = reader.ReadByte();
  if (code == 253) {
   value = reader.ReadByte();
   value <<= 8;
   value |= reader.ReadByte();
  } else if (code == 255) {
   value = (ushort)(reader.ReadByte() + 253);
  } else if (code == 254) {
   value = (ushort)(reader.ReadByte() + 506);
  } else {
   value = code;
  }
  return value;
 }

 /// <summary>
 /// 253 takes the next two bytes as a signed big-endian value; 250 negates the value encoded after
 /// it; 255 adds 250 and 254 adds 500 to the next byte. So 250, 255, 3 gives -253.
 /// </summary>
 private static short Read255Short(BinaryCursor reader) {
  byte code = reader.ReadByte();
  short value;
  if (code == 253) {
   value = (short)(ushort)((ushort)(reader.ReadByte() << 8) | reader.ReadByte());
  } else {
   sbyte sign = 1;
   if (code == 250) {
    sign = -1;
    code = reader.ReadByte();
   }
   if (code == 255) {
    value = (short)(reader.ReadByte() + 250);
   } else if (code == 254) {
    value = (short)(reader.ReadByte() + 500);
   } else {
    value = code;
   }
   value *= sign;
  }
  return value;
 }

 private abstract partial class GlyphRecord {
  public short PointCount;
  public short MinX;
  public short MinY;
  public short MaxX;
  public short MaxY;
  public byte[] Payload;
  public byte[] Hints;
  public abstract void WriteTo(BitWriter2 writer);

  /// <summary>
  /// Hints default to a shared empty array so glyphs without instructions still report length 0 to
  /// CreateResult.
  /// </summary>
  protected GlyphRecord() {
    Hints = EmptyHints;
  }

  private static byte[] EmptyHints = new byte[0];
 }

 private sealed partial class CompositeGlyph : FontTableCodec.GlyphRecord {
  public ushort ComponentCount;

  public CompositeGlyph() : base() {
    PointCount = -1;
  }
 }

 private struct DeltaPair {
  public short X;
  public short Y;

  public DeltaPair(short x, short y) {
    X = x;
    Y = y;
  }
 }

 /// <summary>
 /// Holds the assembled glyph data and offsets plus the bounds, maxima and bearing extremes that
 /// CreateResult folds across all glyphs.
 /// </summary>
 internal sealed class TableResult {
  public byte[] GlyphData;
  public bool UseLongOffsets;
  public byte[] OffsetData;
  public short MaxX;
  public short MaxY;
  public short MinX;
  public short MinY;
  public ushort MaxDataLength;
  public ushort MaxComponentCount;
  public short MinLeft;
  public short MinRight;
  public ushort MaxTop;
  public short MaxBottom;
 }

 private sealed partial class SimpleGlyph : FontTableCodec.GlyphRecord {
  public ushort[] EndIndices;
  public short[] XDeltas;
  public short[] YDeltas;
 }
}
