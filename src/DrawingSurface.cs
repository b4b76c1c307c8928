/*
 * Abstract drawing target: subclasses implement primitives for drawing, stroking, clipping and
 * filling rectangles, polygons, ellipses, text, images and glyphs, plus brackets for groups,
 * layers and saved state. Begin, End, ClipRect, Unclip, ResetClip and Close have empty default
 * bodies, so a surface overrides them only when it has work to do there.
 */
using System.Drawing;

internal abstract class DrawingSurface
{
    [TableLoadAttribute(true)]
    internal virtual void Begin()
    {
    }

    internal virtual void End()
    {
    }

    /// <summary>
    /// Draw, Stroke and ClipTriangle share one argument shape: a bounding rectangle plus a start
    /// point and an end point.
    /// </summary>
    internal abstract void Draw(RectangleF rect, PointF startPoint, PointF endPoint);

    internal abstract void Stroke(RectangleF rect, PointF start, PointF end);

    internal abstract void Clip(RectangleF rect);

    internal virtual void ClipRect(RectangleF rect)
    {
    }

    [TableLoadAttribute(true)]
    internal abstract void DrawText(PointF loc, string text);

    internal virtual void Unclip(RectangleF rect)
    {
    }

    internal abstract void Fill(RectangleF rect);

    internal abstract void DrawElement(TextBlock2 drwObject, StrokeStyle parentRenderer, FontSource2 outerBrush);

    internal abstract void MoveTo(PointF point);

    internal abstract void ClipTriangle(RectangleF rect, PointF start, PointF end);

    internal abstract void DrawPolyline(PointF[] pts);

    internal abstract void StrokePolygon(PointF[] pts);

    internal abstract void ClipPolygon(PointF[] pts);

    /// <summary>
    /// The plural forms take one point array per polyline or polygon.
    /// </summary>
    internal abstract void DrawPolylines(PointF[][] pts);

    internal abstract void StrokePolygons(PointF[][] pts);

    internal abstract void DrawEllipse(RectangleF rect);

    internal abstract void DrawRoundRect(RectangleF rect, SizeF radius);

    internal abstract void DrawGlyph(PointF location, Color2 entry);

    [TableLoadAttribute(true)]
    internal abstract void DrawImage(RectangleF location, RectangleF area, byte[] data);

    [TableLoadAttribute(true)]
    internal abstract void DrawTextRun(PointF loc, string text);

    internal virtual void ResetClip()
    {
    }

    internal abstract void DrawRectOutline(RectangleF rect);

    /// <summary>
    /// Takes DrawImage's location, area and bytes, plus a matrix, a Color2 and an EscapeId.
    /// </summary>
    [TableLoadAttribute(true)]
    internal abstract void DrawImageEx(RectangleF location, RectangleF area, AffineMatrix2 origin, Color2 fr, EscapeId att, byte[] data);

    internal abstract void BeginGroup();

    internal abstract void EndGroup();

    internal abstract void SaveState();

    internal abstract void RestoreState();

    internal abstract void BeginLayer();

    internal virtual void Close()
    {
    }

    internal abstract void EndLayer();

    internal abstract void Flush();

    internal abstract void DrawBrush(RegionMode node);

    internal abstract void DrawPen(PathFillMode page);

    /// <summary>
    /// Unlike the other members, this one is public rather than internal.
    /// </summary>
    public abstract void SetAntialias(bool antiAliased);
}
