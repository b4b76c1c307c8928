/// <summary>
/// Decodes a count of 16-bit values, each stored as a variable-length delta from the previous one,
/// into big-endian byte pairs.
/// </summary>
internal sealed class DeltaDecoder {
  public static byte[] DecodeDeltaBytes(byte[] data) {
    BinaryCursor reader = new BinaryCursor(data);
    int index1 = reader.ReadUInt16() * 2;
    byte[] numArray = new byte[index1];
    short num1 = 0;
        for (int index2 = 0; index2 < index1; index2 += 2)
        {
            byte num2 = reader.ReadByte();
            short num3;
            if (num2 < (byte)238)
            {
                num3 = (short)num2;
            }
            else
            {
                // Lead bytes 248 to 255 add (lead - 247) * 238 to the next byte, so 248 then 10
                // gives 248. Leads 239 to 247 give the negated form, so 239 then 5 gives -5. A
                // lead of 238 takes a signed 16-bit value.
                if ((int)num2 >= 248 && (int)num2 <= 255)
                {
                    num3 = (short)reader.ReadByte();
                    num3 = (short)(num3 + ((int)num2 - 248 + 1) * 238);
                }
                else if ((int)num2 >= 239 && (int)num2 <= 247)
                {
                    num3 = (short)reader.ReadByte();
                    num3 = (short)(-(num3 + ((int)num2 - 239) * 238));
                }
                else
                    num3 = (short)reader.ReadInt16();
            }
            num3 += num1;
            num1 = num3;
            numArray[index2] = (byte)((uint)num3 >> 8 & (uint)ushort.MaxValue);
            numArray[index2 + 1] = (byte)((uint)num3 & (uint)byte.MaxValue);
        }
    return numArray;
  }
}
