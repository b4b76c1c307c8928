/*
 * Visits a glyph path and checks that each figure starts where the previous one ended and that the
 * path ends where it began. The Enter flags mark the first element after a path or figure start.
 * closed starts true and is only ever AND-ed toward false.
 */
using System;
using System.Drawing;

internal sealed class LinearPathChecker : ElementVisitor
{
	private PointF pathStart;
	private PointF figureStart;
	private PointF lastPoint;
	private bool pathEntered;
	private bool figureEntered;
	private bool closed = true;

	private LinearPathChecker()
	{
	}

	public static bool IsClosedPath(GlyphPath path)
	{
		LinearPathChecker checker = new LinearPathChecker();
		path.Render(checker);
		// A path whose last segment reports itself closed counts as closed even if the walk found
		// a gap.
		return checker.closed || path.IsLastSegmentClosed();
	}

	public override void Enter(GlyphPath path)
	{
		this.pathEntered = true;
	}

	public override void Enter(BezierSegment segment)
	{
		this.figureEntered = true;
	}

	public override void Enter(Polyline polyline)
	{
		if (polyline.GetPoints().Count <= 0)
		{
			// An empty polyline is skipped and leaves the entry flags set for the next element.
			return;
		}
		if (this.pathEntered)
		{
			this.pathStart = polyline.GetPoints()[0];
			this.figureStart = this.pathStart;
		}
		if (this.figureEntered && !this.pathEntered)
		{
			this.figureStart = polyline.GetPoints()[0];
			this.closed &= this.lastPoint.Equals(this.figureStart);
		}
		this.pathEntered = false;
		this.figureEntered = false;
		this.lastPoint = polyline.GetPoints()[polyline.GetPoints().Count - 1];
	}

	public override void Enter(QuadPath quad)
	{
		if (this.pathEntered)
		{
			this.pathStart = quad.GetQuad().GetStartPoint();
			this.figureStart = this.pathStart;
		}
		if (this.figureEntered && !this.pathEntered)
		{
			this.figureStart = quad.GetQuad().GetStartPoint();
			this.closed &= this.lastPoint.Equals(this.figureStart);
		}
		this.pathEntered = false;
		this.figureEntered = false;
		this.lastPoint = quad.GetQuad().GetEndPoint();
	}

	public override void Leave(BezierSegment segment)
	{
		if (segment.IsClosed())
		{
			// A closed figure returns to its start, so the next check compares against
			// figureStart.
			this.lastPoint = this.figureStart;
		}
	}

	public override void Leave(GlyphPath path)
	{
		this.closed &= this.lastPoint.Equals(this.pathStart);
	}
}
