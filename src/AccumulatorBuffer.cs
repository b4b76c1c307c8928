using System;

/// <summary>
/// The outline of a simple TrueType glyph as the 'glyf' table stores it: the last point index of
/// each contour, the point flags (bit 0 set for a point on the curve), the coordinates, and the
/// glyph's instructions. The hinting engine works on the same points as a zone and marks, per
/// axis, which points an instruction has touched. As a source of a layer item it turns the points
/// into outline elements.
/// </summary>
internal sealed class AccumulatorBuffer : ObjectFactory, ICloneable
{
    public int PointCount;
    public int ContourCount;
    public ushort[] EndPoints;
    public byte[] Flags;
    public double[] X;
    public double[] Y;
    public bool[] TouchedX;
    public bool[] TouchedY;
    public byte[] Instructions;

    private AccumulatorBuffer()
    {
    }

    /// <summary>
    /// A buffer whose arrays the caller allocates and fills.
    /// </summary>
    public static AccumulatorBuffer Create()
    {
        return new AccumulatorBuffer();
    }

    /// <summary>
    /// The outline of a glyph without contours: no points and no instructions.
    /// </summary>
    public static AccumulatorBuffer Empty()
    {
        AccumulatorBuffer buffer = new AccumulatorBuffer();
        buffer.EndPoints = new ushort[0];
        buffer.Flags = new byte[0];
        buffer.X = new double[0];
        buffer.Y = new double[0];
        buffer.TouchedX = new bool[0];
        buffer.TouchedY = new bool[0];
        buffer.Instructions = new byte[0];
        return buffer;
    }

    /// <summary>
    /// Each contour becomes a PointElement at its start, an ArcSegment for each straight piece, a
    /// CubicCurveNode for each quadratic piece (raised to cubic degree) and a GlyphBreak that
    /// closes it back to its start. Two off-curve points in a row have an implied on-curve point
    /// half way between them; a contour whose points are all off the curve starts half way
    /// between its last and first point.
    /// </summary>
    public override GlyphBody CreateDefaultResult()
    {
        GlyphBody body = new GlyphBody();
        ItemList2 items = body.GetItems();
        int first = 0;
        for (int contour = 0; contour < ContourCount; contour++)
        {
            int last = EndPoints[contour];
            if (last >= PointCount)
            {
                last = PointCount - 1;
            }
            if (last < first)
            {
                continue;
            }
            double startX;
            double startY;
            int from;
            int to;
            if (IsOnCurve(first))
            {
                startX = X[first];
                startY = Y[first];
                from = first + 1;
                to = last;
            }
            else if (IsOnCurve(last))
            {
                startX = X[last];
                startY = Y[last];
                from = first;
                to = last - 1;
            }
            else
            {
                startX = (X[first] + X[last]) / 2d;
                startY = (Y[first] + Y[last]) / 2d;
                from = first;
                to = last;
            }
            items.Add(new PointElement(startX, startY));
            double penX = startX;
            double penY = startY;
            bool pending = false;
            double controlX = 0d;
            double controlY = 0d;
            for (int point = from; point <= to; point++)
            {
                if (IsOnCurve(point))
                {
                    if (pending)
                    {
                        items.Add(Quadratic(penX, penY, controlX, controlY, X[point], Y[point]));
                        pending = false;
                    }
                    else
                    {
                        items.Add(new ArcSegment(X[point], Y[point]));
                    }
                    penX = X[point];
                    penY = Y[point];
                }
                else
                {
                    if (pending)
                    {
                        double middleX = (controlX + X[point]) / 2d;
                        double middleY = (controlY + Y[point]) / 2d;
                        items.Add(Quadratic(penX, penY, controlX, controlY, middleX, middleY));
                        penX = middleX;
                        penY = middleY;
                    }
                    controlX = X[point];
                    controlY = Y[point];
                    pending = true;
                }
            }
            if (pending)
            {
                items.Add(Quadratic(penX, penY, controlX, controlY, startX, startY));
            }
            items.Add(new GlyphBreak(startX, startY));
            first = EndPoints[contour] + 1;
        }
        return body;
    }

    private bool IsOnCurve(int point)
    {
        return (Flags[point] & 1) != 0;
    }

    /// <summary>
    /// The cubic curve equal to the quadratic one from the pen through the control point to the
    /// end: each cubic control point lies two thirds of the way from its end point to the
    /// quadratic control point.
    /// </summary>
    private static CubicCurveNode Quadratic(double penX, double penY, double controlX, double controlY, double endX, double endY)
    {
        return new CubicCurveNode(penX + (controlX - penX) * 2d / 3d, penY + (controlY - penY) * 2d / 3d, endX + (controlX - endX) * 2d / 3d, endY + (controlY - endY) * 2d / 3d, endX, endY);
    }

    /// <summary>
    /// A deep copy: hinting the copy leaves this outline as it is.
    /// </summary>
    public object Clone()
    {
        AccumulatorBuffer copy = new AccumulatorBuffer();
        copy.PointCount = PointCount;
        copy.ContourCount = ContourCount;
        copy.EndPoints = Copy(EndPoints);
        copy.Flags = Copy(Flags);
        copy.X = Copy(X);
        copy.Y = Copy(Y);
        copy.TouchedX = Copy(TouchedX);
        copy.TouchedY = Copy(TouchedY);
        copy.Instructions = Copy(Instructions);
        return copy;
    }

    private static T[] Copy<T>(T[] values)
    {
        return values == null ? null : (T[])values.Clone();
    }
}
