using System.IO;

/// <summary>
/// Draws one tile of a hatch pattern as an image, so that a hatch can be written as a tiled image
/// brush.
/// </summary>
internal static class HatchImageEncoder
{
    /// <summary>
    /// GDI+ hatch patterns repeat every 8 pixels.
    /// </summary>
    private const int TileSize = 8;

    /// <summary>
    /// The tile as PNG bytes.
    /// </summary>
    internal static byte[] Encode(HatchBrush brush)
    {
        using (BitmapCanvas tile = new BitmapCanvas(TileSize, TileSize))
        {
            using (CanvasGraphics graphics = new CanvasGraphics(tile))
            using (System.Drawing.Drawing2D.HatchBrush pattern = new System.Drawing.Drawing2D.HatchBrush(
                brush.GetHatchStyle(), brush.GetForeColor().ToColor(), brush.GetBackColor().ToColor()))
            {
                graphics.GetGraphics().FillRectangle(pattern, 0, 0, TileSize, TileSize);
            }
            return BitmapEncoder.Encode(tile);
        }
    }
}
