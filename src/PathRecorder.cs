using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Collects the figures of a scene path into one GDI+ path (GetPath). Nested paths are mapped through
/// their transforms, so the result is in the coordinates of the outermost path's parent when
/// applyOwnTransform is set, and in the outermost path's own coordinates otherwise.
/// </summary>
internal sealed class PathRecorder : ElementVisitor
{
    private readonly GraphicsPath path = new GraphicsPath();
    private readonly Stack<Matrix> transforms = new Stack<Matrix>();
    private readonly bool applyOwnTransform;
    private int depth;
    private PointF? lastPoint;

    public PathRecorder() : this(true)
    {
    }

    public PathRecorder(bool applyOwnTransform)
    {
        this.applyOwnTransform = applyOwnTransform;
        transforms.Push(new Matrix());
    }

    public GraphicsPath GetPath()
    {
        return path;
    }

    public override void Enter(GlyphPath glyphPath)
    {
        depth++;
        Matrix current = transforms.Peek().Clone();
        if ((depth > 1 || applyOwnTransform) && glyphPath.GetTransform() != null)
        {
            current.Multiply(MatrixConverter.Convert(glyphPath.GetTransform()), MatrixOrder.Prepend);
        }
        transforms.Push(current);
        if (depth == 1)
        {
            path.FillMode = glyphPath.GetFillMode();
        }
    }

    public override void Leave(GlyphPath glyphPath)
    {
        transforms.Pop().Dispose();
        depth--;
    }

    public override void Enter(BezierSegment segment)
    {
        path.StartFigure();
        lastPoint = null;
    }

    public override void Leave(BezierSegment segment)
    {
        if (segment.IsClosed())
        {
            path.CloseFigure();
        }
    }

    public override void Enter(Polyline polyline)
    {
        if (polyline.GetPoints().Count == 0)
        {
            return;
        }
        PointF[] points = Map(polyline.GetPoints().ToArray());
        // A polyline that starts where the previous segment ended continues the figure; one
        // point alone still marks the position.
        if (points.Length == 1)
        {
            path.AddLine(points[0], points[0]);
        }
        else
        {
            path.AddLines(points);
        }
        lastPoint = points[points.Length - 1];
    }

    public override void Enter(QuadPath quadPath)
    {
        ControlPointSet quad = quadPath.GetQuad();
        PointF[] points = Map(new PointF[] { quad.GetStartPoint(), quad.GetControlPoint1(), quad.GetControlPoint2(), quad.GetEndPoint() });
        path.AddBezier(points[0], points[1], points[2], points[3]);
        lastPoint = points[3];
    }

    private PointF[] Map(PointF[] points)
    {
        transforms.Peek().TransformPoints(points);
        return points;
    }

    public override void Dispose()
    {
        path.Dispose();
        while (transforms.Count > 0)
        {
            transforms.Pop().Dispose();
        }
    }
}
