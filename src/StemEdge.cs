using System;

/// <summary>
/// A vertical stem given by its start and extent. The start and width may be moved to the grid;
/// the extent and the original start stay as read. Points beside the stem follow it by its shift.
/// </summary>
internal sealed class StemEdge : OutlineElement
{
    private const double Epsilon = 1e-6;
    private readonly double originalStart;
    private readonly double extent;
    private double start;
    private double end;
    private double width;

    public StemEdge(double start, double extent)
    {
        originalStart = start;
        this.extent = extent;
        this.start = start;
        end = start + extent;
        width = extent;
    }

    public double GetStart() { return start; }
    public void SetStart(double value) { start = value; }
    public double GetEnd() { return end; }
    public void SetEnd(double value) { end = value; }
    public double GetWidth() { return width; }
    public void SetWidth(double value) { width = value; }
    public double GetExtent() { return extent; }

    /// <summary>
    /// How far the stem's start has been moved from where it was read.
    /// </summary>
    public double GetShift()
    {
        return start - originalStart;
    }

    /// <summary>
    /// Whether the value is one of the two original edges of the stem.
    /// </summary>
    public bool IsSnapped(double value)
    {
        return Math.Abs(value - originalStart) < Epsilon || Math.Abs(value - (originalStart + extent)) < Epsilon;
    }

    /// <summary>
    /// The moved position of the edge the value lies on.
    /// </summary>
    public double Snap(double value)
    {
        if (Math.Abs(value - originalStart) < Epsilon)
            return start;
        return start + width;
    }
}
