using System.Collections.Generic;

/// <summary>
/// How the decoded glyph records are laid out again as plain glyph table entries.
/// </summary>
internal sealed partial class FontTableCodec {
 private abstract partial class GlyphRecord {
  /// <summary>
  /// The number of bytes WriteTo writes, before padding.
  /// </summary>
  public abstract int GetSize();
 }

 private sealed partial class SimpleGlyph {
  /// <summary>
  /// A glyph without contours is empty and takes no bytes.
  /// </summary>
  public override int GetSize() {
   if (PointCount == 0) {
    return 0;
   }
   int size = 10 + 2 * EndIndices.Length + 2 + Hints.Length;
   size += BuildFlags().Count;
   for (int point = 0; point < Payload.Length; point++) {
    size += CoordinateSize(XDeltas[point]) + CoordinateSize(YDeltas[point]);
   }
   return size;
  }

  public override void WriteTo(BitWriter2 writer) {
   if (PointCount == 0) {
    return;
   }
   writer.WriteInt16(PointCount);
   writer.WriteInt16(MinX);
   writer.WriteInt16(MinY);
   writer.WriteInt16(MaxX);
   writer.WriteInt16(MaxY);
   for (int contour = 0; contour < EndIndices.Length; contour++) {
    writer.WriteUInt16(EndIndices[contour]);
   }
   writer.WriteUInt16((ushort)Hints.Length);
   writer.WriteBytes(Hints);
   writer.WriteBytes(BuildFlags().ToArray());
   WriteCoordinates(writer, XDeltas);
   WriteCoordinates(writer, YDeltas);
  }

  /// <summary>
  /// 0 bytes for a zero delta, 1 for a delta that fits a byte, 2 otherwise.
  /// </summary>
  private static int CoordinateSize(short delta) {
   if (delta == 0) {
    return 0;
   }
   return delta >= -255 && delta <= 255 ? 1 : 2;
  }

  private static void WriteCoordinates(BitWriter2 writer, short[] deltas) {
   for (int point = 0; point < deltas.Length; point++) {
    short delta = deltas[point];
    int size = CoordinateSize(delta);
    if (size == 1) {
     writer.WriteByte((byte)(delta < 0 ? -delta : delta));
    } else if (size == 2) {
     writer.WriteInt16(delta);
    }
   }
  }

  /// <summary>
  /// The flag of each point: on-curve bit, short-vector bits with their sign/same bits, and a
  /// repeat count for runs of equal flags.
  /// </summary>
  private List<byte> BuildFlags() {
   byte[] pointFlags = new byte[Payload.Length];
   for (int point = 0; point < Payload.Length; point++) {
    int flag = Payload[point] & 1;
    flag |= CoordinateFlag(XDeltas[point], 2, 16);
    flag |= CoordinateFlag(YDeltas[point], 4, 32);
    pointFlags[point] = (byte)flag;
   }
   List<byte> flags = new List<byte>(pointFlags.Length);
   int index = 0;
   while (index < pointFlags.Length) {
    byte flag = pointFlags[index];
    int repeat = 0;
    while (index + repeat + 1 < pointFlags.Length && repeat < 255 && pointFlags[index + repeat + 1] == flag) {
     repeat++;
    }
    if (repeat > 0) {
     flags.Add((byte)(flag | 8));
     flags.Add((byte)repeat);
    } else {
     flags.Add(flag);
    }
    index += repeat + 1;
   }
   return flags;
  }

  private static int CoordinateFlag(short delta, int shortBit, int sameOrPositiveBit) {
   int size = CoordinateSize(delta);
   if (size == 0) {
    return sameOrPositiveBit;
   }
   if (size == 1) {
    return delta > 0 ? shortBit | sameOrPositiveBit : shortBit;
   }
   return 0;
  }
 }

 private sealed partial class CompositeGlyph {
  public override int GetSize() {
   int size = 10 + Payload.Length;
   if (HasInstructions()) {
    size += 2 + Hints.Length;
   }
   return size;
  }

  public override void WriteTo(BitWriter2 writer) {
   writer.WriteInt16(PointCount);
   writer.WriteInt16(MinX);
   writer.WriteInt16(MinY);
   writer.WriteInt16(MaxX);
   writer.WriteInt16(MaxY);
   writer.WriteBytes(Payload);
   if (HasInstructions()) {
    writer.WriteUInt16((ushort)Hints.Length);
    writer.WriteBytes(Hints);
   }
  }

  /// <summary>
  /// Whether the last component record carries the instructions flag, stepping over the
  /// records the same way they were read.
  /// </summary>
  private bool HasInstructions() {
   int position = 0;
   int flags = 0;
   while (position + 1 < Payload.Length) {
    flags = (Payload[position] << 8) | Payload[position + 1];
    position += 4;
    position += (flags & 1) == 1 ? 4 : 2;
    if ((flags & 8) == 8) {
     position += 2;
    } else if ((flags & 64) == 64) {
     position += 4;
    } else if ((flags & 128) == 128) {
     position += 8;
    }
    if ((flags & 32) != 32) {
     break;
    }
   }
   return (flags & 256) == 256;
  }
 }
}
