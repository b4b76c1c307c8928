/// <summary>
/// Applies PNG row filters to a byte stream: each row of packed samples is filtered against the
/// bytes to its left and the row above, then written after a one-byte filter type. Encode drives
/// the row loop and keeps the previous unfiltered row in previousRow; with PngOptimum the filter is
/// chosen again for each row by ChooseBestPredictor. Sub, Up, Average and Paeth all read the shared
/// currentRow and previousRow, so they work only once Encode has set these up.
/// </summary>
internal sealed class PngPredictor {
 private int rowLength;
 private int bytesPerPixel;
 private byte[] currentRow;
 private byte[] previousRow;
 private int colors;
 private int columns;
 private int bitsPerComponent;
 private CompressionFormat predictor;
 private CompressionFormat rowPredictor;

 public PngPredictor(CompressionFormat predictor, int colors, int columns, int bitsPerComponent) {
  Validate(colors, bitsPerComponent);
  this.colors = colors;
  this.columns = columns;
  this.bitsPerComponent = bitsPerComponent;
  this.predictor = predictor;
 }

 public System.IO.MemoryStream Encode(System.IO.MemoryStream input) {
  // Capacity allows one extra tag byte per colors*columns input bytes; 300 bytes with 3 colors and
  // 10 columns gives 310.
  System.IO.MemoryStream output = new System.IO.MemoryStream((int)(input.Length + System.Math.Round((double)input.Length / (double)(colors * columns))));
  input.Position = 0L;
  output.Position = 0L;
  // bytesPerPixel is at least 1, so sub-byte samples compare with the previous byte; 1 color at 4
  // bits gives 0.5, raised to 1, and 5 such columns make a ceil(20/8) = 3 byte row.
  bytesPerPixel = System.Math.Max(1, (int)System.Math.Ceiling(colors * bitsPerComponent / 8d));
  rowLength = (int)System.Math.Ceiling(colors * bitsPerComponent * columns / 8d);
  currentRow = new byte[rowLength];
  // The first row is filtered against an all-zero previous row.
  previousRow = new byte[rowLength];
  for (int index = 0; index < bytesPerPixel; index++) {
   previousRow[index] = 0;
  }
  byte[] filtered = new byte[rowLength];
  while (input.Position < input.Length) {
   for (int index = 0; index < rowLength; index++) {
    int value = input.ReadByte();
    if (value == -1) {
     break;
    }
    currentRow[index] = (byte)value;
   }
   rowPredictor = predictor == CompressionFormat.PngOptimum ? ChooseBestPredictor() : predictor;
   for (int index = 0; index < rowLength; index++) {
    filtered[index] = ApplyFilter(rowPredictor, currentRow[index], index);
   }
   // The unfiltered row becomes the previous row only after filtering, since Up, Average and Paeth
   // need the old one.
   for (int index = 0; index < rowLength; index++) {
    previousRow[index] = currentRow[index];
   }
   output.WriteByte(GetFilterTag(rowPredictor));
   output.Write(filtered, 0, rowLength);
  }
  return output;
 }

 private static byte GetFilterTag(CompressionFormat format) {
  switch (format) {
  case CompressionFormat.PngNone:
   return 0;
  case CompressionFormat.PngSub:
   return 1;
  case CompressionFormat.PngUp:
   return 2;
  case CompressionFormat.PngAverage:
   return 3;
  case CompressionFormat.PngPaeth:
   return 4;
  default:
   throw new System.ArgumentException(StringTable.Lookup(-823308533));
  }
 }

 private CompressionFormat ChooseBestPredictor() {
  CompressionFormat best = CompressionFormat.NoPrediction;
  double bestAverage = double.PositiveInfinity;
  byte[] row = new byte[rowLength];
  // Tries each enum value from PngNone up to PngOptimum and keeps the one whose filtered bytes
  // have the lowest mean; ties keep the earlier candidate.
  for (CompressionFormat candidate = CompressionFormat.PngNone; candidate != CompressionFormat.PngOptimum; candidate++) {
   for (int index = 0; index < rowLength; index++) {
    row[index] = currentRow[index];
   }
   for (int index = 0; index < rowLength; index++) {
    row[index] = ApplyFilter(candidate, row[index], index);
   }
   double average = 0d;
   for (int index = 0; index < rowLength; index++) {
    average += row[index];
   }
   average /= rowLength;
   if (average < bestAverage) {
    best = candidate;
    bestAverage = average;
   }
  }
  return best;
 }

 private byte ApplyFilter(CompressionFormat format, int value, int index) {
  switch (format) {
  case CompressionFormat.PngNone:
   return (byte)value;
  case CompressionFormat.NoPrediction:
   return Average(value, index);
  case CompressionFormat.PngSub:
   return Sub(value, index);
  case CompressionFormat.PngUp:
   return Up(value, index);
  case CompressionFormat.PngAverage:
   return Average(value, index);
  case CompressionFormat.PngPaeth:
   return Paeth(value, index);
  default:
   throw new System.InvalidOperationException(StringTable.Lookup(-823308502));
  }
 }

 private byte Sub(int value, int index) {
  int left = index - bytesPerPixel < 0 ? 0 : currentRow[index - bytesPerPixel];
  return (byte)((value - left) % 256);
 }

 private byte Up(int value, int index) {
  int above = previousRow[index];
  return (byte)((value - above) % 256);
 }

 private byte Average(int value, int index) {
  int left = index - bytesPerPixel < 0 ? 0 : currentRow[index - bytesPerPixel];
  // Integer division floors the mean of left and above, e.g. 5 and 10 give 7.
  int mean = (left + previousRow[index]) / 2;
  return (byte)(System.Math.Floor((double)(value - mean)) % 256d);
 }

 private byte Paeth(int value, int index) {
  int left = index - bytesPerPixel < 0 ? 0 : currentRow[index - bytesPerPixel];
  int upperLeft = index - bytesPerPixel < 0 ? 0 : previousRow[index - bytesPerPixel];
  int above = previousRow[index];
  return (byte)((value - PaethPredictor(left, above, upperLeft)) % 256);
 }

 private static int PaethPredictor(int left, int above, int upperLeft) {
  // Predicts left + above - upperLeft and returns the closest neighbour, preferring left, then
  // above; for 10, 20 and 5 the estimate 25 is nearest to above, at distance 5.
  int estimate = left + above - upperLeft;
  int distanceLeft = System.Math.Abs(estimate - left);
  int distanceAbove = System.Math.Abs(estimate - above);
  int distanceUpperLeft = System.Math.Abs(estimate - upperLeft);
  if (distanceLeft <= distanceAbove && distanceLeft <= distanceUpperLeft) {
   return left;
  }
  if (distanceAbove <= distanceUpperLeft) {
   return above;
  }
  return upperLeft;
 }

 private static void Validate(int colors, int bitsPerComponent) {
  if (colors > 4 || colors < 1) {
   throw new System.ArgumentException(StringTable.Lookup(-823308341));
  }
  // The unsigned compare rejects all but 1 and 2, so the accepted depths are 1, 2, 4 and 8.
  if ((uint)(bitsPerComponent - 1) > 1u && bitsPerComponent != 4 && bitsPerComponent != 8) {
   throw new System.ArgumentException(StringTable.Lookup(-823308298));
  }
 }
}
