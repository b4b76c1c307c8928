using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// A render state that draws into a picture instead of writing markup: lines, curves, text, images
/// and nested scopes are kept in page units (one pixel per point) and painted when the picture's
/// data is asked for. The picture reaches from the page origin to the far corner of what was drawn.
/// Text anchored at a point (a link marker) is not painted but kept as the scope's text info.
/// </summary>
internal sealed class RenderScope2 : RenderState
{
    private readonly List<Action<Graphics>> operations = new List<Action<Graphics>>();
    private Pen pen = new Pen(Color.Black);
    private string tag = string.Empty;
    private LabeledPoint textInfo;
    private float right;
    private float bottom;

    public RenderScope2(RenderState parent)
        : base(parent)
    {
    }

    /// <summary>Sets the pen that lines and curves are drawn with.</summary>
    public void SetPen(Pen value)
    {
        pen = value;
    }

    /// <summary>Sets the tag the picture is wrapped in when its parent writes it.</summary>
    public void SetTag(string value)
    {
        tag = value;
    }

    public string GetTag()
    {
        return tag;
    }

    /// <summary>The last text anchored at a point in this scope, or null when there was none.</summary>
    public LabeledPoint GetTextInfo()
    {
        return textInfo;
    }

    /// <summary>The picture's size: from the origin to the far corner of everything drawn.</summary>
    public SizeF GetSize()
    {
        return new SizeF(right, bottom);
    }

    private void Extend(PointF point)
    {
        right = Math.Max(right, point.X);
        bottom = Math.Max(bottom, point.Y);
    }

    private void Extend(RectangleF bounds)
    {
        Extend(new PointF(bounds.Right, bounds.Bottom));
    }

    /// <summary>A cubic Bézier curve from the first point to the fourth.</summary>
    public override void Draw(PointF first, PointF second, PointF third, PointF fourth)
    {
        Pen current = pen;
        operations.Add(graphics => graphics.DrawBezier(current, first, second, third, fourth));
        foreach (PointF point in new PointF[] { first, second, third, fourth })
        {
            Extend(point);
        }
    }

    public override void Draw(List<PointF> points)
    {
        if (points.Count < 2)
        {
            return;
        }
        Pen current = pen;
        PointF[] copy = points.ToArray();
        operations.Add(graphics => graphics.DrawLines(current, copy));
        foreach (PointF point in copy)
        {
            Extend(point);
        }
    }

    public override void Draw(PointF location, string text)
    {
        textInfo = new LabeledPoint();
        textInfo.Position = location;
        textInfo.Text = text;
    }

    /// <summary>Text on the background colour in the given box, turned by the angle about its corner.</summary>
    public override void Draw(FontInfo font, Color2 foreground, Color2 background, PointF location, string text, SizeF size, float angle, string tag)
    {
        string family = font.GetFamilyName();
        float emSize = font.GetSize();
        FontStyle style = font.GetStyle();
        Color ink = foreground.ToColor();
        Color fill = background.ToColor();
        operations.Add(graphics =>
        {
            System.Drawing.Drawing2D.GraphicsState saved = graphics.Save();
            graphics.TranslateTransform(location.X, location.Y);
            graphics.RotateTransform(angle);
            using (Brush back = new SolidBrush(fill))
            using (Brush fore = new SolidBrush(ink))
            using (Font drawn = new Font(family, emSize, style, GraphicsUnit.Point))
            {
                graphics.FillRectangle(back, 0f, 0f, size.Width, size.Height);
                graphics.DrawString(text, drawn, fore, new RectangleF(PointF.Empty, size));
            }
            graphics.Restore(saved);
        });
        Extend(new RectangleF(location, size));
    }

    /// <summary>An encoded image stretched over the box; a source area crops it first.</summary>
    public override void Draw(SizeF size, PointF location, byte[] data, ImageData image, string clip)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        RectangleF target = new RectangleF(location, size);
        operations.Add(graphics =>
        {
            using (Image picture = Image.FromStream(new MemoryStream(data)))
            {
                RectangleF source = ImageData.IsNullOrEmpty(image)
                    ? new RectangleF(PointF.Empty, new SizeF(picture.Width, picture.Height))
                    : image.ToRectangleF();
                graphics.DrawImage(picture, target, source, GraphicsUnit.Pixel);
            }
        });
        Extend(target);
    }

    /// <summary>A finished nested scope is painted into this picture, and its text info carried up.</summary>
    public override void Draw(RenderScope2 scope)
    {
        if (scope.GetTextInfo() != null)
        {
            Draw(scope.GetTextInfo().Position, scope.GetTextInfo().Text);
        }
        operations.Add(scope.Paint);
        Extend(new PointF(scope.right, scope.bottom));
    }

    private void Paint(Graphics graphics)
    {
        foreach (Action<Graphics> operation in operations)
        {
            operation(graphics);
        }
    }

    /// <summary>
    /// The picture as PNG bytes on a transparent ground, or null when nothing with an extent was drawn.
    /// </summary>
    public byte[] GetData()
    {
        int width = (int)Math.Ceiling(right);
        int height = (int)Math.Ceiling(bottom);
        if (width <= 0 || height <= 0)
        {
            return null;
        }
        using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            bitmap.SetResolution(72f, 72f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                Paint(graphics);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
