using System.Drawing.Drawing2D;

/// <summary>
/// Writes the line styles of a shape record: a one-byte count and one line style with its width,
/// caps, join and either a colour or, for a brush that is not solid, a fill.
/// </summary>
internal sealed class LineStyleWriter : ContentWriter2
{
    public LineStyleWriter(PackageContext context) : base(context)
    {
    }

    public void WriteLineStyles(StrokeStyle pen)
    {
        ChunkStreamWriter output = Output();
        output.Write(1);
        output.WriteValue(ImageStreamHelper.RoundToInt(pen.GetWidth()));
        bool hasFill = pen.GetBrush().GetFont() != BrushType.Solid;
        int join = GetJoinStyle(pen.GetLineJoin());
        output.WriteValue(GetCapStyle(pen.GetStartCap()), 2, false);
        output.WriteValue(join, 2, false);
        output.WriteValue(hasFill ? 1 : 0, 1, false);
        // No horizontal or vertical scaling exemptions, no pixel hinting, five reserved bits, and
        // the path is closed where it ends at its start.
        output.WriteValue(0, 1, false);
        output.WriteValue(0, 1, false);
        output.WriteValue(0, 1, false);
        output.WriteValue(0, 5, false);
        output.WriteValue(0, 1, false);
        output.WriteValue(GetCapStyle(pen.GetEndCap()), 2, false);
        if (join == 2)
        {
            // The miter limit is an 8.8 fixed-point value.
            output.WriteValue(ImageStreamHelper.RoundToInt(pen.GetMiterLimit() * 256.0));
        }
        if (hasFill)
        {
            new FillStyleWriter(Context()).WriteFillStyle(pen.GetBrush());
        }
        else
        {
            output.WriteValue(((BrushSource)pen.GetBrush()).GetColor());
        }
    }

    /// <summary>
    /// 0 for round caps, 2 for square ones and 1, no cap, for the rest.
    /// </summary>
    private static int GetCapStyle(LineCap cap)
    {
        switch (cap)
        {
            case LineCap.Round:
            case LineCap.RoundAnchor:
                return 0;
            case LineCap.Square:
            case LineCap.SquareAnchor:
                return 2;
            default:
                return 1;
        }
    }

    /// <summary>
    /// 0 for round joins, 1 for bevelled ones and 2 for mitred ones.
    /// </summary>
    private static int GetJoinStyle(LineJoin join)
    {
        switch (join)
        {
            case LineJoin.Round:
                return 0;
            case LineJoin.Bevel:
                return 1;
            default:
                return 2;
        }
    }
}
