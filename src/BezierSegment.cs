using System;
using System.Drawing;

/// <summary>
/// One figure of a path: a run of connected segments (Polyline for straight lines, QuadPath for
/// cubic curves), open or closed.
/// </summary>
[Serializable]
internal sealed class BezierSegment : ShapeContainer
{
    private bool closed;

    public BezierSegment()
    {
    }

    public bool IsClosed()
    {
        return closed;
    }

    public void SetClosed(bool value)
    {
        closed = value;
    }

    /// <summary>
    /// Replaces the segments with one polyline through the points.
    /// </summary>
    public void SetPoints(PointF[] points)
    {
        ClearChildren();
        AddChild(new Polyline(points));
    }

    /// <summary>
    /// Replaces the segments with the rectangle's outline, clockwise from the top-left corner, and
    /// closes the figure.
    /// </summary>
    public void SetRectangle(RectangleF rectangle)
    {
        SetPoints(new PointF[]
        {
            new PointF(rectangle.Left, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Top),
            new PointF(rectangle.Right, rectangle.Bottom),
            new PointF(rectangle.Left, rectangle.Bottom)
        });
        closed = true;
    }

    public void AddLine(PointF start, PointF end)
    {
        AddChild(new Polyline(start, end));
    }

    /// <summary>
    /// Adds a cubic curve from its four points: start, two control points, end.
    /// </summary>
    public void AddBezier(PointF[] points)
    {
        AddChild(new QuadPath(points));
    }

    /// <summary>
    /// Moves every segment through the matrix, in place.
    /// </summary>
    public void Transform(AffineMatrix2 matrix)
    {
        for (int i = 0; i < GetChildCount(); i++)
        {
            IPatchApplier segment = this[i] as IPatchApplier;
            if (segment != null)
            {
                segment.Apply(matrix);
            }
        }
    }

    /// <summary>
    /// A deep copy: every segment is copied, so transforming the copy leaves this figure alone.
    /// </summary>
    public BezierSegment Clone()
    {
        BezierSegment copy = new BezierSegment();
        copy.closed = closed;
        for (int i = 0; i < GetChildCount(); i++)
        {
            ISourceProvider segment = this[i] as ISourceProvider;
            copy.AddChild(segment != null ? segment.GetSource() : this[i]);
        }
        return copy;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
        base.Render(visitor);
        visitor.Leave(this);
    }

    public static BezierSegment FromPoints(PointF[] points, bool closed)
    {
        BezierSegment figure = new BezierSegment();
        figure.SetPoints(points);
        figure.SetClosed(closed);
        return figure;
    }

    /// <summary>
    /// An open figure through the points.
    /// </summary>
    public static BezierSegment FromPoints(PointF[] points)
    {
        return FromPoints(points, false);
    }

    /// <summary>
    /// Appends the arc as cubic curves of at most 45 degrees each.
    /// </summary>
    public void AddArc(Aspose.Xps.EllipseArc arc)
    {
        foreach (ControlPointSet segment in arc.DefaultSegments())
        {
            AddChild(new QuadPath(segment));
        }
    }

    /// <summary>
    /// Appends cubic curves: the first point starts the run and every following three (two
    /// control points and an end) make one curve; a short tail is dropped.
    /// </summary>
    public void AddBeziers(PointF[] points)
    {
        for (int i = 0; i + 3 < points.Length; i += 3)
        {
            AddChild(new QuadPath(points[i], points[i + 1], points[i + 2], points[i + 3]));
        }
    }

    /// <summary>
    /// Appends straight lines through the points.
    /// </summary>
    public void AddLines(PointF[] points)
    {
        AddChild(new Polyline(points));
    }

    public static BezierSegment FromRectangle(RectangleF rectangle)
    {
        BezierSegment figure = new BezierSegment();
        figure.SetRectangle(rectangle);
        return figure;
    }

    public static BezierSegment FromLine(PointF start, PointF end)
    {
        BezierSegment figure = new BezierSegment();
        figure.AddLine(start, end);
        return figure;
    }
}
