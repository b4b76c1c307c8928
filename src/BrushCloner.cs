/*
 * CreateBrush picks one builder per brush type. Both gradient builders sort a copy of the stops by
 * offset and build a colour blend with the end colours added at positions 0 and 1. They set the
 * wrap mode and, when asked and the fill's matrix is not identity, append that matrix. The texture
 * builder decodes the image bytes into a bitmap first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Builds GDI+ brushes from scene fills.
/// </summary>
internal static class BrushCloner
{
    /// <summary>
    /// A gradient without stops, a source of another kind or null gives null. With
    /// applyTransform the fill's own transform is set on the brush.
    /// </summary>
    public static Brush CreateBrush(FontSource2 source, bool applyTransform)
    {
        if (source == null)
        {
            return null;
        }
        // Only the solid case uses a hard cast. The other kinds cast with "as", so a source of the
        // wrong class reaches its builder as null and gives null.
        switch (source.GetFont())
        {
            case BrushType.Solid:
                return new SolidBrush(((BrushSource)source).GetColor().ToColor());
            case BrushType.LinearGradient:
                return CreateLinear(source as LinearGradientShading, applyTransform);
            case BrushType.Texture:
                return CreateTexture(source as ImageBrush, applyTransform);
            case BrushType.PathGradient:
                return CreatePathGradient(source as PathGradientBrush2, applyTransform);
            default:
                return null;
        }
    }

    private static Brush CreateLinear(LinearGradientShading shading, bool applyTransform)
    {
        if (shading == null || shading.GetGradientStops().Length == 0)
        {
            return null;
        }
        // Sorting a copy leaves the order of whatever array GetGradientStops returns untouched.
        ColorStop[] stops = (ColorStop[])shading.GetGradientStops().Clone();
        Array.Sort(stops, (x, y) => x.GetOffset().CompareTo(y.GetOffset()));
        PointF start = shading.GetStartPoint();
        PointF end = shading.GetEndPoint();
        // A line of zero length has no direction, so the last stop's colour fills everything.
        if (start == end)
        {
            return new SolidBrush(stops[stops.Length - 1].GetColor().ToColor());
        }
        // GDI+ repeats a gradient outside its line. Pad spreading is drawn by stretching the line
        // far beyond both ends and squeezing the stops into the original part, so the end colours
        // fill the rest.
        float extend = shading.GetSpreadMethod() == Aspose.Foundation.Drawing.GradientSpreadMethod.Pad ? 100f : 0f;
        float dx = end.X - start.X;
        float dy = end.Y - start.Y;
        PointF from = new PointF(start.X - dx * extend, start.Y - dy * extend);
        PointF to = new PointF(end.X + dx * extend, end.Y + dy * extend);
        // With extend 100 the span is 201, so offsets 0, 0.5 and 1 land at 100/201, 100.5/201 and
        // 101/201. With extend 0 the span is 1 and positions equal the clamped offsets.
        float span = 1f + 2f * extend;
        ColorBlend blend = new ColorBlend(stops.Length + 2);
        blend.Colors[0] = stops[0].GetColor().ToColor();
        blend.Positions[0] = 0f;
        for (int i = 0; i < stops.Length; i++)
        {
            // Offsets outside 0 to 1 are clamped so every position stays between the framing
            // entries at 0 and 1.
            float offset = Math.Min(1f, Math.Max(0f, stops[i].GetOffset()));
            blend.Colors[i + 1] = stops[i].GetColor().ToColor();
            blend.Positions[i + 1] = (extend + offset) / span;
        }
        blend.Colors[stops.Length + 1] = stops[stops.Length - 1].GetColor().ToColor();
        blend.Positions[stops.Length + 1] = 1f;
        // The two constructor colours are only a start; the InterpolationColors assignment below
        // replaces them with the full blend.
        LinearGradientBrush brush = new LinearGradientBrush(from, to, blend.Colors[0], blend.Colors[stops.Length + 1]);
        brush.InterpolationColors = blend;
        brush.GammaCorrection = shading.GetGammaCorrection();
        // Reflect tiles mirrored copies. Pad and repeat both tile; pad relies on the stretched
        // line to push the repeats far away.
        brush.WrapMode = shading.GetSpreadMethod() == Aspose.Foundation.Drawing.GradientSpreadMethod.Reflect ? WrapMode.TileFlipXY : WrapMode.Tile;
        if (applyTransform && !AffineMatrix2.IsNullOrIdentity(shading.GetTransform()))
        {
            // Append applies the fill's matrix after the mapping the brush already has.
            brush.MultiplyTransform(MatrixConverter.Convert(shading.GetTransform()), MatrixOrder.Append);
        }
        return brush;
    }

    /// <summary>
    /// A path without figures, like a gradient without stops, gives null.
    /// </summary>
    private static Brush CreatePathGradient(PathGradientBrush2 shading, bool applyTransform)
    {
        if (shading == null || shading.GetGradientStops().Length == 0)
        {
            return null;
        }
        ColorStop[] stops = (ColorStop[])shading.GetGradientStops().Clone();
        Array.Sort(stops, (x, y) => x.GetOffset().CompareTo(y.GetOffset()));
        using (PathRecorder recorder = new PathRecorder())
        {
            shading.GetPath().Render(recorder);
            // A recorded path with no points leaves GDI+ no outline to build a path gradient from,
            // so null is returned.
            if (recorder.GetPath().PointCount == 0)
            {
                return null;
            }
            PathGradientBrush brush = new PathGradientBrush(recorder.GetPath());
            brush.CenterPoint = shading.GetCenter();
            brush.FocusScales = shading.GetFocusScales();
            // GDI+ blend positions run from the outline (0) to the centre (1), the reverse of the
            // stop offsets; the end colours are repeated at 0 and 1, which a blend must hold.
            ColorBlend blend = new ColorBlend(stops.Length + 2);
            blend.Colors[0] = stops[stops.Length - 1].GetColor().ToColor();
            blend.Positions[0] = 0f;
            for (int i = 0; i < stops.Length; i++)
            {
                // Walking the stops from last to first keeps positions rising. Stops at 0 red and
                // 1 blue give blue at 0, blue at 0, red at 1 and red at 1, putting offset 1 on the
                // outline and offset 0 at the centre.
                float offset = Math.Min(1f, Math.Max(0f, stops[stops.Length - 1 - i].GetOffset()));
                blend.Colors[i + 1] = stops[stops.Length - 1 - i].GetColor().ToColor();
                blend.Positions[i + 1] = 1f - offset;
            }
            blend.Colors[stops.Length + 1] = stops[0].GetColor().ToColor();
            blend.Positions[stops.Length + 1] = 1f;
            brush.InterpolationColors = blend;
            brush.WrapMode = shading.GetWrapMode();
            if (applyTransform && !AffineMatrix2.IsNullOrIdentity(shading.GetTransform()))
            {
                brush.MultiplyTransform(MatrixConverter.Convert(shading.GetTransform()), MatrixOrder.Append);
            }
            return brush;
        }
    }

    private static Brush CreateTexture(ImageBrush source, bool applyTransform)
    {
        if (source == null || source.GetImageData() == null)
        {
            return null;
        }
        Image image;
        using (MemoryStream stream = new MemoryStream(source.GetImageData()))
        using (Image decoded = Image.FromStream(stream))
        {
            // Copying into a new Bitmap lets the brush image outlive the stream and the decoded
            // image, which the using blocks dispose. GDI+ needs a stream-loaded image's stream
            // kept open.
            image = new Bitmap(decoded);
        }
        // The tiling of the texture follows the wrap mode the image brush carries.
        TextureBrush brush = new TextureBrush(image, source.GetWrapMode());
        if (applyTransform && !AffineMatrix2.IsNullOrIdentity(source.GetTransform()))
        {
            brush.MultiplyTransform(MatrixConverter.Convert(source.GetTransform()), MatrixOrder.Append);
        }
        return brush;
    }
}
