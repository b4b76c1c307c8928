using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// The result of scanning a bitmap's alpha channel: how many pixels are see-through, fully or in
/// part.
/// </summary>
internal sealed class AlphaScan
{
    private readonly int transparent;
    private readonly int translucent;

    private AlphaScan(int transparent, int translucent)
    {
        this.transparent = transparent;
        this.translucent = translucent;
    }

    /// <summary>
    /// Reads the bitmap's pixels as 32-bit ARGB. With stopAtFirst the scan ends at the first pixel
    /// counted; with skipFullyTransparent pixels of alpha 0 are not counted, only those between 0
    /// and 255.
    /// </summary>
    public static AlphaScan Scan(Bitmap bitmap, bool stopAtFirst, bool skipFullyTransparent)
    {
        int transparent = 0;
        int translucent = 0;
        Rectangle area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        try
        {
            byte[] row = new byte[bitmap.Width * 4];
            for (int y = 0; y < bitmap.Height; y++)
            {
                Marshal.Copy(new System.IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, row.Length);
                // In memory a 32-bit ARGB pixel is blue, green, red, alpha.
                for (int x = 3; x < row.Length; x += 4)
                {
                    byte alpha = row[x];
                    if (alpha == 255 || (alpha == 0 && skipFullyTransparent))
                        continue;
                    if (alpha == 0)
                        transparent++;
                    else
                        translucent++;
                    if (stopAtFirst)
                        return new AlphaScan(transparent, translucent);
                }
            }
        }
        finally
        {
            bitmap.UnlockBits(data);
        }
        return new AlphaScan(transparent, translucent);
    }

    /// <summary>
    /// True when any counted pixel is not opaque.
    /// </summary>
    public bool HasTransparency()
    {
        return transparent + translucent > 0;
    }
}
