/// <summary>
/// Square one-bit-per-pixel bitmap whose side is resolution * points / 72 pixels, rounded up. Bits
/// are stored as bits[byteColumn, row], eight pixels per byte, with the lowest bit holding the
/// smallest x. SetBit shifts coordinates by the origin and ignores any pixel that lands outside the
/// grid.
/// </summary>
sealed class MonochromeBitmap
{
 byte[,] bits;
 int byteWidth;
 int rowCount;
 double resolution;
 int points;
 double exactWidth;
 int originX;
 int originY;
 int tag;
 public MonochromeBitmap ( int points, double resolution )
 {
  this.resolution = resolution;
  this.points = points;
  // For example, 12 points at 300 per inch gives 50 pixels, so there are 7 byte columns and 50
  // rows.
  exactWidth = this.resolution * (double)points / 72d;
  byteWidth = (int)System.Math.Ceiling(exactWidth / 8d);
  rowCount = (int)System.Math.Ceiling(exactWidth);
  bits = new byte[byteWidth, rowCount];
  originX = 0;
  originY = 0;
 }
 public byte[,] Bitmap ( )
 {
  return bits;
 }
 public double Resolution ( )
 {
  return resolution;
 }
 public double ExactWidth ( )
 {
  return exactWidth;
 }
 public int Points ( )
 {
  return points;
 }
 public int OriginX ( )
 {
  return originX;
 }
 public void OriginX ( int value )
 {
  originX = value;
 }
 public int OriginY ( )
 {
  return originY;
 }
 public void OriginY ( int value )
 {
  originY = value;
 }
 public int Tag ( )
 {
  return tag;
 }
 public void Tag ( int value )
 {
  tag = value;
 }
 public void SetBit ( int x, int y )
 {
  int column = x - originX;
  int row = y - originY;
  if (column >= 0 && row >= 0)
  {
   int byteIndex = 0;
   // This loop is integer division by 8: a column offset of 19 gives byte 2, bit 3.
   while (column >= 8)
   {
    column -= 8;
    byteIndex++;
   }
   try
   {
    if (byteIndex < byteWidth && row < rowCount)
    {
     bits[byteIndex, row] |= (byte)(1 << column);
    }
   }
   catch (System.IndexOutOfRangeException)
   {
   }
  }
 }
}
