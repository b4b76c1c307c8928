/// <summary>
/// Reads and writes a BMP (DIB) info header and works out how many palette bytes follow it. Read
/// accepts the 12-byte core layout and the 40-byte or larger layouts, but always leaves headerSize
/// at 40. A later Write therefore emits the 40-byte form whatever was read. GetPaletteSize depends
/// on bitCount, compression and colorsUsed, so it gives a meaningful size only after Read or after
/// those fields are set.
/// </summary>
sealed class BitmapInfoHeader
{
 internal int headerSize = 40;
 internal int width;
 internal int height;
 internal ushort planes;
 internal ushort bitCount;
 internal uint compression;
 internal uint imageSize;
 internal int xPixelsPerMeter;
 internal int yPixelsPerMeter;
 internal uint colorsUsed;
 internal uint colorsImportant;
 internal BitmapInfoHeader ( )
 {
 }
 internal void Read ( System.IO.BinaryReader reader )
 {
  // Any size other than 12 is read as the 40-byte layout; extra header bytes are skipped.
  this.headerSize = reader.ReadInt32();
  switch (this.headerSize)
  {
  default:
   {
    this.width = reader.ReadInt32();
    this.height = reader.ReadInt32();
    this.planes = reader.ReadUInt16();
    this.bitCount = reader.ReadUInt16();
    this.compression = reader.ReadUInt32();
    this.imageSize = reader.ReadUInt32();
    this.xPixelsPerMeter = reader.ReadInt32();
    this.yPixelsPerMeter = reader.ReadInt32();
    this.colorsUsed = reader.ReadUInt32();
    this.colorsImportant = reader.ReadUInt32();
    if (this.headerSize > 40)
    {
     reader.ReadBytes(this.headerSize - 40);
    }
    // Resetting to 40 keeps headerSize in step with the eleven fields Write emits, because any
    // extra bytes were skipped and are not kept.
    this.headerSize = 40;
    return;
   }
  // The core layout stores width and height as 16-bit values and has no compression, size,
  // resolution or color-count fields, so those fields keep whatever values they already held.
  case 12:
   this.headerSize = 40;
   this.width = (int)reader.ReadUInt16();
   this.height = (int)reader.ReadUInt16();
   this.planes = reader.ReadUInt16();
   this.bitCount = reader.ReadUInt16();
   return;
  }
 }
 internal void Write ( System.IO.BinaryWriter writer )
 {
  writer.Write(this.headerSize);
  writer.Write(this.width);
  writer.Write(this.height);
  writer.Write((short)this.planes);
  writer.Write((short)this.bitCount);
  writer.Write((int)this.compression);
  writer.Write((int)this.imageSize);
  writer.Write(this.xPixelsPerMeter);
  writer.Write(this.yPixelsPerMeter);
  writer.Write((int)this.colorsUsed);
  writer.Write((int)this.colorsImportant);
 }
 internal int GetPaletteSize ( )
 {
  if (this.bitCount == 32)
  {
   // Compression 3 is the bit-fields mode, where three 4-byte channel masks stand in for a
   // palette: 3 * 4 = 12 bytes.
   if (this.compression == 3u)
   {
    return 12;
   }
   return 0;
  }
  else
  {
   if (this.bitCount == 24)
   {
    return 0;
   }
   int colorCount;
   if (this.colorsUsed != 0u)
   {
    colorCount = (int)this.colorsUsed;
   }
   else
   {
    // With no explicit count the palette has 2^bitCount entries up to 8-bit (256*4 = 1024 bytes); deeper formats have none.
    colorCount = this.bitCount > 8 ? 0 : 1 << this.bitCount;
   }
   // Each palette entry takes 4 bytes; for example, bitCount 4 with colorsUsed 0 gives 1 << 4 = 16
   // entries and 16 * 4 = 64 bytes.
   return colorCount * 4;
  }
 }
}
