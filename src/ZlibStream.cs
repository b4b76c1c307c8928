/*
 * Collects every written byte in memory and, on Close, emits a complete zlib stream to the inner
 * stream. The buffered data first goes through ApplyPredictor, then is deflated between the header
 * bytes and a big-endian Adler-32 of the predicted bytes. Write only appends to the buffer, so
 * nothing reaches the inner stream before Close. The closed flag makes Close run Finish at most
 * once and makes later writes throw.
 */
using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Write-only zlib stream (the Flate filter): the data, passed through a predictor when one is
/// given, is deflated between the two-byte zlib header and the Adler-32 checksum of the data. The
/// output is complete when the stream is closed; the inner stream stays open.
/// </summary>
internal sealed class ZlibStream : WriteOnlyStreamWrapper
{
    /// <summary>
    /// Read as an int in ApplyPredictor: 2 selects differencing against the pixel to the left, 10
    /// to 14 select one PNG filter for every row (value - 10), and 15 picks a filter per row.
    /// </summary>
    private readonly CompressionFormat predictor;
    /// <summary>
    /// Together with columns and bitsPerComponent this sets the row and pixel sizes the predictors
    /// work in, and it is only used when a predictor applies.
    /// </summary>
    private readonly int colors;
    private readonly int columns;
    private readonly int bitsPerComponent;
    /// <summary>
    /// Holds the whole input until Close, so memory use grows with everything written.
    /// </summary>
    private readonly MemoryStream pending = new MemoryStream();
    /// <summary>
    /// Set before Finish runs, so a second Close, even after Finish threw, never writes the output
    /// twice.
    /// </summary>
    private bool closed;

    /// <summary>
    /// Defaults to CompressionFormat.None with one 8-bit component in a one-column row.
    /// </summary>
    internal ZlibStream(Stream stream) : this(stream, CompressionFormat.None, 1, 1, 8)
    {
    }

    internal ZlibStream(Stream stream, CompressionFormat predictor, int colors, int columns, int bitsPerComponent) : base(stream)
    {
        this.predictor = predictor;
        // Clamping to 1 keeps rowBytes and pixelBytes above zero, so the row count in
        // ApplyPredictor never divides by zero; a 0 here behaves like 1.
        this.colors = Math.Max(1, colors);
        this.columns = Math.Max(1, columns);
        this.bitsPerComponent = Math.Max(1, bitsPerComponent);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        if (closed)
            throw new ObjectDisposedException(GetType().Name);
        // Only buffers; the predictors need whole rows, and the checksum needs all the bytes.
        pending.Write(buffer, offset, count);
    }

    /// <summary>
    /// Writes the compressed data and the checksum; the inner stream stays open.
    /// </summary>
    public override void Close()
    {
        if (!closed)
        {
            closed = true;
            // Finish runs before base.Close, so the zlib bytes are written while the inner stream
            // is still usable.
            Finish();
        }
        base.Close();
    }

    private void Finish()
    {
        // The predictor runs on the whole buffer at once because the PNG filters read the row
        // above.
        byte[] data = ApplyPredictor(pending.ToArray());
        // Zlib header 0x78 0x9C: deflate with a 32K window; 0x789C = 30876 = 31 * 996, which
        // passes the header check.
        innerStream.WriteByte(0x78);
        innerStream.WriteByte(0x9C);
        // DeflateStream writes raw deflate with no header of its own, and leaveOpen true keeps
        // innerStream open. Disposing it at the end of the using block flushes the final block
        // before the checksum follows.
        using (DeflateStream deflate = new DeflateStream(innerStream, System.IO.Compression.CompressionMode.Compress, true))
        {
            deflate.Write(data, 0, data.Length);
        }
        // The checksum covers the predicted bytes, which are what a reader gets back from
        // inflating.
        uint adler = Adler32(data);
        // Zlib stores the Adler-32 most significant byte first.
        innerStream.WriteByte((byte)(adler >> 24));
        innerStream.WriteByte((byte)(adler >> 16));
        innerStream.WriteByte((byte)(adler >> 8));
        innerStream.WriteByte((byte)adler);
        innerStream.Flush();
    }

    /// <summary>
    /// a starts at 1 and b at 0; both stay below 65521, so the sums never overflow a uint. For the
    /// single byte 97, a = 98 and b = 98, giving 0x00620062; empty data gives 1.
    /// </summary>
    internal static uint Adler32(byte[] data)
    {
        uint a = 1, b = 0;
        for (int i = 0; i < data.Length; i++)
        {
            a = (a + data[i]) % 65521;
            b = (b + a) % 65521;
        }
        return (b << 16) | a;
    }

    /// <summary>
    /// The TIFF predictor stores each component as its difference from the same component of the
    /// pixel to its left; the PNG predictors put a filter byte before each row. Any other value
    /// leaves the data as it is.
    /// </summary>
    private byte[] ApplyPredictor(byte[] data)
    {
        int value = (int)predictor;
        if (value != 2 && value < 10)
            return data;
        // Bytes between a sample and the same sample one pixel to the left: 3 for 8-bit RGB.
        // Sub-byte pixels give 0, which is raised to 1.
        int pixelBytes = Math.Max(1, colors * bitsPerComponent / 8);
        // Row length rounded up to whole bytes: 3 colors at 8 bits over 10 columns give (240 + 7)
        // / 8 = 30, and 1 bit over 10 columns gives 2.
        int rowBytes = (colors * bitsPerComponent * columns + 7) / 8;
        // A partial last row still counts as a row.
        int rows = (data.Length + rowBytes - 1) / rowBytes;
        if (value == 2)
        {
            // Differences are read from the untouched data, so a byte already changed in result
            // never feeds a later difference. The first pixelBytes bytes of each row stay as they
            // are, and byte arithmetic wraps: 5 after 10 becomes 251.
            byte[] result = (byte[])data.Clone();
            for (int row = 0; row < rows; row++)
            {
                int start = row * rowBytes;
                // Clamps the last, possibly short, row to the end of the data.
                int end = Math.Min(start + rowBytes, data.Length);
                for (int i = end - 1; i >= start + pixelBytes; i--)
                    result[i] = (byte)(data[i] - data[i - pixelBytes]);
            }
            return result;
        }
        // Each row gains one filter-type byte in front.
        MemoryStream output = new MemoryStream(data.Length + rows);
        // The row above the first row is all zeros, so Up and Paeth on row 0 predict from zero.
        byte[] previous = new byte[rowBytes];
        byte[] current = new byte[rowBytes];
        byte[] encoded = new byte[rowBytes];
        for (int row = 0; row < rows; row++)
        {
            Array.Clear(current, 0, rowBytes);
            // The clear pads a short last row with zeros, so the output is always rows * (rowBytes
            // + 1) bytes.
            Buffer.BlockCopy(data, row * rowBytes, current, 0, Math.Min(rowBytes, data.Length - row * rowBytes));
            // With 15, ChooseFilter leaves encoded holding its last trial, so EncodeRow runs again
            // for the chosen filter. Otherwise 10 to 14 map to filters 0 to 4.
            int filter = value == 15 ? ChooseFilter(current, previous, pixelBytes, encoded) : value - 10;
            EncodeRow(filter, current, previous, pixelBytes, encoded);
            output.WriteByte((byte)filter);
            output.Write(encoded, 0, rowBytes);
            // The raw row, not its encoded form, becomes the row above, because every filter
            // predicts from raw bytes.
            byte[] swap = previous;
            previous = current;
            current = swap;
        }
        return output.ToArray();
    }

    /// <summary>
    /// Picks the row filter whose output has the smallest sum of absolute values.
    /// </summary>
    private static int ChooseFilter(byte[] current, byte[] previous, int pixelBytes, byte[] scratch)
    {
        int best = 0;
        // Each output byte counts as a signed value, so 250 adds 6. The strict comparison keeps
        // the lower filter number on a tie.
        long bestSum = long.MaxValue;
        for (int filter = 0; filter <= 4; filter++)
        {
            EncodeRow(filter, current, previous, pixelBytes, scratch);
            long sum = 0;
            foreach (byte b in scratch)
                sum += b < 128 ? b : 256 - b;
            if (sum < bestSum)
            {
                bestSum = sum;
                best = filter;
            }
        }
        return best;
    }

    private static void EncodeRow(int filter, byte[] current, byte[] previous, int pixelBytes, byte[] encoded)
    {
        for (int i = 0; i < current.Length; i++)
        {
            // Bytes of the first pixel have no left or upper-left neighbour and use 0.
            int left = i >= pixelBytes ? current[i - pixelBytes] : 0;
            int up = previous[i];
            int upLeft = i >= pixelBytes ? previous[i - pixelBytes] : 0;
            int prediction;
            switch (filter)
            {
                case 1:
                    prediction = left;
                    break;
                case 2:
                    prediction = up;
                    break;
                case 3:
                    // Integer average rounds down: left 200 and up 101 predict 150.
                    prediction = (left + up) / 2;
                    break;
                case 4:
                    prediction = Paeth(left, up, upLeft);
                    break;
                default:
                    prediction = 0;
                    break;
            }
            // The difference wraps modulo 256, and a reader undoes it the same way.
            encoded[i] = (byte)(current[i] - prediction);
        }
    }

    private static int Paeth(int left, int up, int upLeft)
    {
        // Example: left 10, up 20 and upLeft 15 give an estimate of 15 and distances 5, 5 and 0,
        // so upLeft wins. Ties prefer left, then up.
        int estimate = left + up - upLeft;
        int distanceLeft = Math.Abs(estimate - left);
        int distanceUp = Math.Abs(estimate - up);
        int distanceUpLeft = Math.Abs(estimate - upLeft);
        if (distanceLeft <= distanceUp && distanceLeft <= distanceUpLeft)
            return left;
        return distanceUp <= distanceUpLeft ? up : upLeft;
    }
}
