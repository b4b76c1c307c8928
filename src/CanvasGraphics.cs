using System;
using System.Drawing;

/// <summary>
/// A GDI+ surface drawing on a BitmapCanvas; disposing it releases the surface, not the canvas.
/// </summary>
internal sealed class CanvasGraphics : IDisposable
{
    private readonly Graphics graphics;

    public CanvasGraphics(BitmapCanvas canvas)
    {
        graphics = Graphics.FromImage(canvas.GetBitmap());
    }

    public Graphics GetGraphics()
    {
        return graphics;
    }

    public void Dispose()
    {
        graphics.Dispose();
    }
}
