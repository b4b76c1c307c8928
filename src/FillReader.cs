/*
 * Reads one fill description from a ContentReader and builds the matching brush object. TryRead
 * looks at the name of the first item in the current render context and hands control to one of
 * five typed readers. Each typed reader pulls named values from the reader and returns false with
 * a null fill when a required value is missing. It applies any optional values only when they are
 * present. An unrecognised kind also yields false and null.
 */
using System.Drawing;

internal sealed class FillReader
{
    ContentReader reader;
    public FillReader(ContentReader reader)
    {
        this.reader = reader;
    }

    public bool TryRead(out FontSource2 fill)
    {
        // The typed reader runs inside the using block, so the scope is disposed only after that
        // reader has returned.
        using (RenderScope scope = new RenderScope(RenderScope.GetCurrent().GetContext().GetItem(0)))
        {
            string kind = scope.GetContext().GetName();

            if (kind == StringTable.Lookup(-823214854))
                return TryReadSolid(out fill);
            if (kind == StringTable.Lookup(-823214875))
                return TryReadImage(out fill);
            if (kind == StringTable.Lookup(-823214954))
                return TryReadHatch(out fill);
            if (kind == StringTable.Lookup(-823305099))
                return TryReadLinearGradient(out fill);
            if (kind == StringTable.Lookup(-823214975))
                return TryReadPathGradient(out fill);
        }
        fill = null;
        return false;
    }

    private bool TryReadSolid(out FontSource2 fill)
    {
        Color2 color;
        // A solid fill needs only its color.
        if (reader.TryGetHandle(StringTable.Lookup(-823305151), out color))
        {
            fill = new BrushSource(color);
            return true;
        }
        fill = null;
        return false;
    }

    private bool TryReadImage(out FontSource2 fill)
    {
        int imageIndex;
        // Only the image index is required; it picks the image data from the reader's context.
        // Each later setting overrides the brush's own value only when that value is found.
        if (reader.TryGetInt(StringTable.Lookup(-823214469), out imageIndex))
        {
            ImageBrush brush = new ImageBrush(reader.Context().GetData(imageIndex));
            AffineMatrix2 matrix;
            if (reader.TryGetMatrix(StringTable.Lookup(-823304316), out matrix))
                brush.SetTransform(matrix);
            // Tile is the fallback passed by ref, and SetWrapMode runs only when the enum is read.
            // The same key and pattern recur in both gradient readers.
            System.Drawing.Drawing2D.WrapMode wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            if (reader.TryGetEnum<System.Drawing.Drawing2D.WrapMode>(StringTable.Lookup(-823214935), ref wrapMode))
                brush.SetWrapMode(wrapMode);
            float scale;
            if (reader.TryGetFloat(StringTable.Lookup(-823304283), out scale))
                brush.SetScale(scale);
            RectangleF rect;
            if (reader.TryGetRectangleF(StringTable.Lookup(-823214754), out rect))
                brush.SetBounds(rect);
            Color2[] colors;
            if (reader.TryGetHandleArray(StringTable.Lookup(-823214770), out colors))
                brush.SetColors(colors);
            fill = brush;
            return true;
        }
        fill = null;
        return false;
    }

    private bool TryReadHatch(out FontSource2 fill)
    {
        System.Drawing.Drawing2D.HatchStyle hatchStyle = System.Drawing.Drawing2D.HatchStyle.Cross;
        Color2 backColor, foreColor;
        // All three values are required and are read in order with short-circuit &&, so a missing
        // back color skips the rest. hatchStyle starts at Cross because it is passed by ref.
        if (reader.TryGetHandle(StringTable.Lookup(-823214721), out backColor)
            && reader.TryGetHandle(StringTable.Lookup(-823214747), out foreColor)
            && reader.TryGetEnum<System.Drawing.Drawing2D.HatchStyle>(StringTable.Lookup(-823214829), ref hatchStyle))
        {
            // The constructor takes the fore color before the back color, the reverse of the
            // reading order.
            fill = new HatchBrush(hatchStyle, foreColor, backColor);
            return true;
        }
        fill = null;
        return false;
    }

    private bool TryReadLinearGradient(out FontSource2 fill)
    {
        LinearGradientShading brush;
        Color2 color;
        System.Drawing.Drawing2D.WrapMode wrapMode;
        float[] values;
        RectangleF rect;
        double angle;
        bool scalable;
        // Bounds, angle and the scalable flag are required because the constructor takes them;
        // everything after them is optional.
        if (reader.TryGetRectangleF(StringTable.Lookup(-823214846), out rect)
            && reader.TryGetDouble(StringTable.Lookup(-823214798), out angle)
            && reader.TryGetBool(StringTable.Lookup(-823214810), out scalable))
        {
            brush = new LinearGradientShading(rect, angle, scalable);
            // The one color variable carries the start color and then the end color, and each is
            // applied right after its own read.
            if (reader.TryGetHandle(StringTable.Lookup(-823214633), out color))
                brush.SetStartColor(color);
            if (reader.TryGetHandle(StringTable.Lookup(-823214650), out color))
                brush.SetEndColor(color);
            AffineMatrix2 matrix;
            if (reader.TryGetMatrix(StringTable.Lookup(-823304316), out matrix))
                brush.SetTransform(matrix);
            wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            if (reader.TryGetEnum<System.Drawing.Drawing2D.WrapMode>(StringTable.Lookup(-823214935), ref wrapMode))
                brush.SetWrapMode(wrapMode);
            // Blend factors and positions share the values array in the same way, and they use the
            // same keys as the path gradient reader.
            if (reader.TryGetFloatArray(StringTable.Lookup(-823214601), out values))
                brush.SetBlendFactors(values);
            if (reader.TryGetFloatArray(StringTable.Lookup(-823214624), out values))
                brush.SetBlendPositions(values);
            ColorStop[] stops;
            if (reader.TryGetXfArray(StringTable.Lookup(-823214705), out stops))
                brush.SetGradientStops(stops);
            PointF startPoint;
            if (reader.TryGetPointF(StringTable.Lookup(-823305207), out startPoint))
                brush.SetStartPoint(startPoint);
            PointF endPoint;
            if (reader.TryGetPointF(StringTable.Lookup(-823305160), out endPoint))
                brush.SetEndPoint(endPoint);
            reader.TryGetPointF(StringTable.Lookup(-823305160), out endPoint);
            fill = brush;
            return true;
        }
        fill = null;
        return false;
    }

    private bool TryReadPathGradient(out FontSource2 fill)
    {
        PathGradientBrush2 brush;
        float[] values;
        System.Drawing.Drawing2D.WrapMode wrapMode;
        GlyphPath path;
        PointF center;
        // A path resource and a center point are both required.
        if (reader.TryGetResource(StringTable.Lookup(-823220990), out path)
            && reader.TryGetPointF(StringTable.Lookup(-823214671), out center))
        {
            // Only the first element of the path resource is used, cast through object to
            // GlyphPath.
            brush = new PathGradientBrush2((GlyphPath)(object)path[0], center);
            if (reader.TryGetFloatArray(StringTable.Lookup(-823214601), out values))
                brush.SetBlendFactors(values);
            if (reader.TryGetFloatArray(StringTable.Lookup(-823214624), out values))
                brush.SetBlendPositions(values);
            AffineMatrix2 matrix;
            if (reader.TryGetMatrix(StringTable.Lookup(-823304316), out matrix))
                brush.SetTransform(matrix);
            wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            if (reader.TryGetEnum<System.Drawing.Drawing2D.WrapMode>(StringTable.Lookup(-823214935), ref wrapMode))
                brush.SetWrapMode(wrapMode);
            ColorStop[] stops;
            if (reader.TryGetXfArray(StringTable.Lookup(-823214705), out stops))
                brush.SetGradientStops(stops);
            PointF focus;
            // The focus value is read as a point and passed to SetFocusScales.
            if (reader.TryGetPointF(StringTable.Lookup(-823214685), out focus))
                brush.SetFocusScales(focus);
            fill = brush;
            return true;
        }
        fill = null;
        return false;
    }
}
