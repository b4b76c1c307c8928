/*
 * Builds GlyphPath objects for drawing primitives. Each path holds BezierSegment figures filled
 * with point runs, EllipseArc pieces from ArcBuilder or EllipseArc's constructors, and Polyline
 * pieces. Smooth curves take two steps. ConvertToBezierPath turns a point list into cubic Bezier
 * control points, one segment at a time through ComputeBezierSegment. CreatePathFromSegmentTypes
 * splits points tagged with SegmentKind into line and Bezier runs, which FlushSegment adds to the
 * figure. All methods are static and keep no state.
 */
using Aspose.Xps;
using System.Drawing;
using System.Collections.Generic;

internal sealed class ShapeFactory
{
    #region Methods
    internal static GlyphPath CreatePathFromPoints(PointF[] points, bool closed)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = BezierSegment.FromPoints(points, closed);
        path.AddChild(figure);
        return path;
    }

    /// <summary>
    /// Makes one figure per point set, in array order, all sharing the same closed flag. An empty
    /// pointSets gives a path with no figures.
    /// </summary>
    internal static GlyphPath CreatePathsFromPointSets(PointF[][] pointSets, bool closed)
    {
        GlyphPath path = new GlyphPath();
        foreach (PointF[] pointFs in pointSets)
        {
            BezierSegment figure = BezierSegment.FromPoints(pointFs, closed);
            path.AddChild(figure);
        }
        return path;
    }

    internal static GlyphPath CreateSimplePath(PointF[] points)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = BezierSegment.FromPoints(points);
        path.AddChild(figure);
        return path;
    }

    internal static GlyphPath CreateArcPath(RectangleF bounds, PointF start, PointF end)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        ArcBuilder arcBuilder = new ArcBuilder();
        EllipseArc arc = arcBuilder.CreateArc(bounds, start, end);
        figure.AddArc(arc);
        return path;
    }

    internal static GlyphPath CreateEllipseArcPath(RectangleF bounds, float startAngle, float sweepAngle)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        EllipseArc arc = new EllipseArc(bounds, (double)startAngle, (double)sweepAngle);
        figure.AddArc(arc);
        return path;
    }

    internal static GlyphPath CreateRectanglePath(RectangleF bounds)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        EllipseArc arc = new EllipseArc(bounds);
        figure.AddArc(arc);
        return path;
    }

    /// <summary>
    /// After the clockwise arc, a two-point polyline is appended: the arc's center, then its start
    /// point.
    /// </summary>
    internal static GlyphPath CreateArcWithEndpoints(RectangleF bounds, PointF start, PointF end)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        ArcBuilder arcBuilder = new ArcBuilder();
        EllipseArc arc = arcBuilder.CreateArc(bounds, start, end, ArcMode.Clockwise);
        figure.AddArc(arc);
        Polyline line2 = new Polyline();
        line2.GetPoints().Add(arc.GetCenter());
        line2.GetPoints().Add(arc.StartPoint());
        figure.AddChild(line2);
        return path;
    }

    internal static GlyphPath CreateEllipseWithEndpoints(RectangleF bounds, float startAngle, float sweepAngle)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        EllipseArc arc = new EllipseArc(bounds, (double)startAngle, (double)sweepAngle);
        figure.AddArc(arc);
        Polyline line = new Polyline();
        line.GetPoints().Add(arc.GetCenter());
        line.GetPoints().Add(arc.StartPoint());
        figure.AddChild(line);
        return path;
    }

    /// <summary>
    /// Works like CreateArcWithEndpoints, but the appended polyline holds only the arc's start
    /// point, not the center.
    /// </summary>
    internal static GlyphPath CreateArcWithEndpoint(RectangleF bounds, PointF start, PointF end)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        ArcBuilder arcBuilder = new ArcBuilder();
        EllipseArc arc = arcBuilder.CreateArc(bounds, start, end, ArcMode.Clockwise);
        figure.AddArc(arc);
        Polyline line = new Polyline();
        line.GetPoints().Add(arc.StartPoint());
        figure.AddChild(line);
        return path;
    }

    /// <summary>
    /// b is the size of each corner ellipse, and half of it is the corner radius. The figure runs
    /// top edge, top-right arc, right edge, bottom-right arc, bottom edge, bottom-left arc, left
    /// edge, then top-left arc. Each polyline after the first holds one point, where the next arc
    /// starts. For example, a = (0, 0, 100, 50) and b = (20, 10) give a top edge from (10, 0) to
    /// (90, 0), then an arc in (80, 0, 20, 10) from (90, 0) to (100, 5).
    /// </summary>
    internal static GlyphPath CreateRoundedRectanglePath(RectangleF a, SizeF b)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);

        SizeF sizeF = new SizeF(b.Width / 2f, b.Height / 2f);

        Polyline line1 = new Polyline();
        line1.GetPoints().Add(new PointF(a.Left + sizeF.Width, a.Top));
        line1.GetPoints().Add(new PointF(a.Right - sizeF.Width, a.Top));
        figure.AddChild(line1);

        ArcBuilder arcBuilder = new ArcBuilder();
        EllipseArc arc1 = arcBuilder.CreateArc(new RectangleF(a.Right - b.Width, a.Top, b.Width, b.Height), new PointF(a.Right - sizeF.Width, a.Top), new PointF(a.Right, a.Top + sizeF.Height));
        figure.AddArc(arc1);

        Polyline line2 = new Polyline();
        line2.GetPoints().Add(new PointF(a.Right, a.Bottom - sizeF.Height));
        figure.AddChild(line2);

        EllipseArc arc2 = arcBuilder.CreateArc(new RectangleF(a.Right - b.Width, a.Bottom - b.Height, b.Width, b.Height), new PointF(a.Right, a.Bottom - sizeF.Height), new PointF(a.Right - sizeF.Width, a.Bottom));
        figure.AddArc(arc2);

        Polyline line3 = new Polyline();
        line3.GetPoints().Add(new PointF(a.Left + sizeF.Width, a.Bottom));
        figure.AddChild(line3);

        EllipseArc arc3 = arcBuilder.CreateArc(new RectangleF(a.Left, a.Bottom - b.Height, b.Width, b.Height), new PointF(a.Left + sizeF.Width, a.Bottom), new PointF(a.Left, a.Bottom - sizeF.Height));
        figure.AddArc(arc3);

        Polyline line4 = new Polyline();
        line4.GetPoints().Add(new PointF(a.Left, a.Top + sizeF.Height));
        figure.AddChild(line4);

        EllipseArc arc4 = arcBuilder.CreateArc(new RectangleF(a.Left, a.Top, b.Width, b.Height), new PointF(a.Left, a.Top + sizeF.Height), new PointF(a.Left + sizeF.Width, a.Top));
        figure.AddArc(arc4);

        return path;
    }

    /// <summary>
    /// Builds one cubic Bezier from a[b] to a[b + 1]. The tangent at each end is c times the vector
    /// between that point's neighbours, and each inner control point lies a third of its tangent
    /// from its end point. Neighbour indices are clamped: b - 1 becomes 0, and b + 2 past the end
    /// becomes b + 1, so b + 1 must be a valid index. For example, points (0,0), (10,0), (20,10)
    /// with b = 0 and c = 0.5 give tangents (5,0) and (10,5) and the result (0,0), (1.67,0),
    /// (6.67,-1.67), (10,0).
    /// </summary>
    private static PointF[] ComputeBezierSegment(PointF[] a, int b, float c)
    {
        PointF[] pointFs = new PointF[4];
        int index1 = b - 1;
        if (index1 < 0)
        {
            index1 = 0;
        }
        int index2 = b;
        int index3 = b + 1;
        int index4 = b + 2;
        if (index4 > a.Length - 1)
        {
            index4 = index3;
        }
        PointF pointF1 = a[index2];
        PointF pointF2 = a[index3];
        PointF pointF3 = new PointF(c * (a[index3].X - a[index1].X), c * (a[index3].Y - a[index1].Y));
        PointF pointF4 = new PointF(c * (a[index4].X - a[index2].X), c * (a[index4].Y - a[index2].Y));
        PointF pointF5 = new PointF((pointF3.X + 3f * pointF1.X) / 3f, (pointF3.Y + 3f * pointF1.Y) / 3f);
        PointF pointF6 = new PointF((3f * pointF2.X - pointF4.X) / 3f, (3f * pointF2.Y - pointF4.Y) / 3f);
        pointFs[0] = pointF1;
        pointFs[1] = pointF5;
        pointFs[2] = pointF6;
        pointFs[3] = pointF2;
        return pointFs;
    }

    /// <summary>
    /// b closes the curve. Open input gives Length - 1 segments and closed input gives Length
    /// segments. The result holds 3 points per segment plus 1, because each segment's last point is
    /// the next segment's first. For closed input the points are padded as last, all points, first,
    /// second, so every segment has wrapped neighbours. With 3 points, the padded array is a2, a0,
    /// a1, a2, a0, a1, and the result has 10 points ending at a0.
    /// </summary>
    internal static PointF[] ConvertToBezierPath(PointF[] a, bool b, float c)
    {
        int num1 = a.Length - 1;
        if (b)
            ++num1;
        PointF[] pointFs1 = new PointF[num1 * 3 + 1];
        PointF[] pointFs2;
        if (b)
        {
            pointFs2 = new PointF[a.Length + 3];
            a.CopyTo(pointFs2, 1);
            pointFs2[0] = a[a.Length - 1];
            pointFs2[a.Length + 1] = pointFs2[1];
            pointFs2[a.Length + 2] = pointFs2[2];
        }
        else
            pointFs2 = a;
        for (int index1 = 0; index1 < num1; ++index1)
        {
            int index2 = b ? index1 + 1 : index1;
            PointF[] pointFs3 = ComputeBezierSegment(pointFs2, index2, c);
            pointFs1[index1 * 3] = pointFs3[0];
            pointFs1[index1 * 3 + 1] = pointFs3[1];
            pointFs1[index1 * 3 + 2] = pointFs3[2];
            pointFs1[index1 * 3 + 3] = pointFs3[3];
        }
        return pointFs1;
    }

    /// <summary>
    /// For example, kinds Start, Line, Line, Bezier, Bezier, Bezier on points p0 to p5 give lines
    /// p0, p1, p2 and Beziers p2, p3, p4, p5. Points before the first Start are skipped while list
    /// is null, until a kind change creates a list. b must be at least as long as a.
    /// </summary>
    internal static GlyphPath CreatePathFromSegmentTypes(PointF[] a, SegmentKind[] b, bool c)
    {
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        path.AddChild(figure);
        figure.SetClosed(c);
        List<PointF> list = null;
        SegmentKind flagType = SegmentKind.Start;
        for (int i = 0; i < a.Length; ++i)
        {
            // On a kind change the finished run is flushed and the new run starts from the
            // previous point, so consecutive runs share their joining point. A Start point then
            // opens a run of its own.
            if (flagType != SegmentKind.Start && flagType != b[i])
            {
                FlushSegment(figure, list, flagType);
                list = new List<PointF>();
                if (i > 0)
                    list.Add(a[i - 1]);
            }
            // A Start replaces any list that a kind change just built, so the previous point is
            // not carried into the following run. Of two Starts in a row, only the later point is
            // kept.
            if (b[i] == SegmentKind.Start)
                list = new List<PointF>();
            if (list != null)
                list.Add(a[i]);
            flagType = b[i];
            // The last point flushes whatever run is open. An empty a adds nothing, leaving one
            // empty figure in the path.
            if (i == a.Length - 1)
                FlushSegment(figure, list, flagType);
        }
        return path;
    }

    /// <summary>
    /// A null list is dropped, and so is a run of any kind other than Line or Bezier, Start
    /// included.
    /// </summary>
    private static void FlushSegment(BezierSegment a, List<PointF> b, SegmentKind c)
    {
        if (b == null)
            return;
        if (c != SegmentKind.Line)
        {
            if (c != SegmentKind.Bezier)
                return;
            a.AddBeziers(b.ToArray());
        }
        else
            a.AddLines(b.ToArray());
    }
    #endregion
}
