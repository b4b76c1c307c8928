/// <summary>
/// The 128 coordinate triplet encodings of a compressed glyph outline. The low 7 bits of a point's
/// flag byte select how many bytes follow, how many bits of them give the X and Y deltas, what
/// base is added to each, and the sign of each.
/// </summary>
internal static class TripletTable
{
  internal struct CodeDescriptor
  {
    /// <summary>Bytes taken by the point, the flag byte included.</summary>
    public byte ByteCount;
    public byte XBits;
    public byte YBits;
    public short DeltaX;
    public short DeltaY;
    public bool XIsNegative;
    public bool YIsNegative;
  }

  private static readonly CodeDescriptor[] Descriptors = BuildDescriptors();

  public static CodeDescriptor GetDescriptor(int code)
  {
    return Descriptors[code];
  }

  private static CodeDescriptor[] BuildDescriptors()
  {
    CodeDescriptor[] table = new CodeDescriptor[128];
    for (int code = 0; code < 128; code++)
    {
      CodeDescriptor d = new CodeDescriptor();
      // An even code has a negative X delta; bit 1 clear gives a negative Y delta where both
      // deltas are coded.
      d.XIsNegative = (code & 1) == 0;
      d.YIsNegative = ((code >> 1) & 1) == 0;
      if (code < 10)
      {
        // Y only: one byte above a base of 0, 256, 512, 768 or 1024.
        d.ByteCount = 2;
        d.XBits = 0;
        d.YBits = 8;
        d.DeltaY = (short)((code & 14) << 7);
        d.XIsNegative = false;
        d.YIsNegative = (code & 1) == 0;
      }
      else if (code < 20)
      {
        // X only, the same bases.
        d.ByteCount = 2;
        d.XBits = 8;
        d.YBits = 0;
        d.DeltaX = (short)(((code - 10) & 14) << 7);
        d.YIsNegative = false;
      }
      else if (code < 84)
      {
        // Four bits each, bases from 1 to 49 in steps of 16.
        int b = code - 20;
        d.ByteCount = 2;
        d.XBits = 4;
        d.YBits = 4;
        d.DeltaX = (short)(1 + (b & 0x30));
        d.DeltaY = (short)(1 + ((b & 0x0c) << 2));
      }
      else if (code < 120)
      {
        // A byte each, bases 1, 257 and 513.
        int b = code - 84;
        d.ByteCount = 3;
        d.XBits = 8;
        d.YBits = 8;
        d.DeltaX = (short)(1 + ((b / 12) << 8));
        d.DeltaY = (short)(1 + (((b % 12) >> 2) << 8));
      }
      else if (code < 124)
      {
        d.ByteCount = 4;
        d.XBits = 12;
        d.YBits = 12;
      }
      else
      {
        d.ByteCount = 5;
        d.XBits = 16;
        d.YBits = 16;
      }
      table[code] = d;
    }
    return table;
  }
}
