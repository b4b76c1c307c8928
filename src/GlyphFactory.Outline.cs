using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Outlines of a glyph as paths in a design space of 20480 units per em, with the origin on the
/// baseline at the glyph's left and y growing downwards. Each figure is one child of the path,
/// and the path ends with an empty, open figure, which draws nothing.
/// </summary>
internal sealed partial class GlyphFactory
{
    private const float DesignUnits = 20480f;

    /// <summary>
    /// A new path of the glyph's outline each time, free for the caller to move or change.
    /// </summary>
    public GlyphPath CreatePath()
    {
        GlyphPath path = data != null ? DecodeGlyphData() : DrawCharacter();
        path.AddChild(new BezierSegment());
        return path;
    }

    /// <summary>
    /// A simple glyph's contours: quadratic curves through on- and off-curve points, where two
    /// off-curve points in a row have an on-curve point midway. A composite glyph names other
    /// glyphs, whose data is not held here, so it gives no figure; an empty glyph gives none either.
    /// </summary>
    private GlyphPath DecodeGlyphData()
    {
        GlyphPath path = new GlyphPath();
        if (data.Length < 10)
        {
            return path;
        }
        int contourCount = (short)(data[0] << 8 | data[1]);
        if (contourCount <= 0)
        {
            return path;
        }
        int position = 10;
        int[] ends = new int[contourCount];
        for (int i = 0; i < contourCount; i++)
        {
            ends[i] = ReadUInt16(ref position);
        }
        int pointCount = ends[contourCount - 1] + 1;
        int instructionLength = ReadUInt16(ref position);
        position += instructionLength;
        byte[] flags = new byte[pointCount];
        for (int i = 0; i < pointCount; )
        {
            byte flag = data[position++];
            int repeat = (flag & 8) != 0 ? data[position++] : 0;
            for (int r = 0; r <= repeat && i < pointCount; r++)
            {
                flags[i++] = flag;
            }
        }
        int[] xs = ReadCoordinates(flags, 2, 16, ref position);
        int[] ys = ReadCoordinates(flags, 4, 32, ref position);
        float scale = DesignUnits / (unitsPerEm > 0 ? unitsPerEm : 2048);
        int start = 0;
        foreach (int end in ends)
        {
            int count = end - start + 1;
            PointF[] points = new PointF[count];
            bool[] onCurve = new bool[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = new PointF(xs[start + i] * scale, -ys[start + i] * scale);
                onCurve[i] = (flags[start + i] & 1) != 0;
            }
            if (count > 0)
            {
                path.AddChild(BuildContour(points, onCurve));
            }
            start = end + 1;
        }
        return path;
    }

    private int ReadUInt16(ref int position)
    {
        int value = data[position] << 8 | data[position + 1];
        position += 2;
        return value;
    }

    /// <summary>
    /// Coordinates are deltas: one unsigned byte whose sign is the same-bit, or a signed 16-bit
    /// value, or, with the same-bit and no short flag, a repeat of the previous coordinate.
    /// </summary>
    private int[] ReadCoordinates(byte[] flags, int shortBit, int sameBit, ref int position)
    {
        int[] values = new int[flags.Length];
        int value = 0;
        for (int i = 0; i < flags.Length; i++)
        {
            if ((flags[i] & shortBit) != 0)
            {
                int delta = data[position++];
                value += (flags[i] & sameBit) != 0 ? delta : -delta;
            }
            else if ((flags[i] & sameBit) == 0)
            {
                value += (short)ReadUInt16(ref position);
            }
            values[i] = value;
        }
        return values;
    }

    /// <summary>
    /// One closed figure; each quadratic curve becomes the cubic curve that traces it.
    /// </summary>
    private static BezierSegment BuildContour(PointF[] points, bool[] onCurve)
    {
        int count = points.Length;
        int first = System.Array.IndexOf(onCurve, true);
        // Starts at the first on-curve point, or midway between the last and first points when
        // every point is off the curve.
        PointF start = first >= 0 ? points[first] : Midpoint(points[count - 1], points[0]);
        int offset = first >= 0 ? first + 1 : 0;
        int steps = first >= 0 ? count - 1 : count;
        BezierSegment figure = new BezierSegment();
        PointF current = start;
        bool hasControl = false;
        PointF control = PointF.Empty;
        for (int step = 0; step < steps; step++)
        {
            int index = (offset + step) % count;
            PointF point = points[index];
            if (onCurve[index])
            {
                AddSegment(figure, ref current, hasControl, control, point);
                hasControl = false;
            }
            else
            {
                if (hasControl)
                {
                    AddSegment(figure, ref current, true, control, Midpoint(control, point));
                }
                control = point;
                hasControl = true;
            }
        }
        // A closed figure draws its own straight line back to the start.
        if (hasControl)
        {
            AddSegment(figure, ref current, true, control, start);
        }
        figure.SetClosed(true);
        return figure;
    }

    private static void AddSegment(BezierSegment figure, ref PointF current, bool curved, PointF control, PointF end)
    {
        if (curved)
        {
            figure.AddBezier(new PointF[]
            {
                current,
                new PointF(current.X + (control.X - current.X) * 2f / 3f, current.Y + (control.Y - current.Y) * 2f / 3f),
                new PointF(end.X + (control.X - end.X) * 2f / 3f, end.Y + (control.Y - end.Y) * 2f / 3f),
                end
            });
        }
        else
        {
            figure.AddLine(current, end);
        }
        current = end;
    }

    private static PointF Midpoint(PointF first, PointF second)
    {
        return new PointF((first.X + second.X) / 2f, (first.Y + second.Y) / 2f);
    }

    /// <summary>
    /// The character as the framework draws it in the face's family and style at one em of the
    /// design space, moved up by the face's ascent so that the baseline lies at 0.
    /// </summary>
    private GlyphPath DrawCharacter()
    {
        GlyphPath path = new GlyphPath();
        using (FontFamily family = new FontFamily(face.GetFamilyName()))
        using (GraphicsPath outline = new GraphicsPath())
        using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
        {
            float ascent = DesignUnits * face.GetLeftBearing() / face.GetHeight();
            outline.AddString(character.ToString(), family, (int)face.GetStyle(), DesignUnits, new PointF(0f, -ascent), format);
            if (outline.PointCount == 0)
            {
                return path;
            }
            PointF[] points = outline.PathPoints;
            byte[] types = outline.PathTypes;
            BezierSegment figure = null;
            for (int i = 0; i < points.Length; i++)
            {
                PathPointType type = (PathPointType)(types[i] & (byte)PathPointType.PathTypeMask);
                if (type == PathPointType.Start || figure == null)
                {
                    figure = new BezierSegment();
                    path.AddChild(figure);
                }
                else if (type == PathPointType.Bezier3 && i + 2 < points.Length)
                {
                    figure.AddBezier(new PointF[] { points[i - 1], points[i], points[i + 1], points[i + 2] });
                    i += 2;
                }
                else
                {
                    figure.AddLine(points[i - 1], points[i]);
                }
                if ((types[i] & (byte)PathPointType.CloseSubpath) != 0)
                {
                    figure.SetClosed(true);
                }
            }
        }
        return path;
    }
}
