using System;

/// <summary>
/// A hint zone given by its start and length. The start and span may be moved to the grid; the
/// length and the original start stay as read, so values inside the zone can be mapped from the
/// original zone to the moved one.
/// </summary>
internal sealed class ControlEdge : OutlineElement
{
    private const double Epsilon = 1e-6;
    private readonly double originalStart;
    private readonly double length;
    private double startPos;
    private double endPos;
    private double span;

    public ControlEdge(double start, double length)
    {
        originalStart = start;
        this.length = length;
        startPos = start;
        endPos = start + length;
        span = length;
    }

    public double GetStartPos() { return startPos; }
    public void SetStartPos(double value) { startPos = value; }
    public double GetEndPos() { return endPos; }
    public void SetEndPos(double value) { endPos = value; }
    public double GetSpan() { return span; }
    public void SetSpan(double value) { span = value; }
    public double GetLength() { return length; }

    /// <summary>
    /// Whether the value lies within the original zone (either direction of the length).
    /// </summary>
    public bool Contains(double value)
    {
        double low = Math.Min(originalStart, originalStart + length);
        double high = Math.Max(originalStart, originalStart + length);
        return value >= low - Epsilon && value <= high + Epsilon;
    }

    /// <summary>
    /// Maps a value of the original zone linearly onto the moved zone.
    /// </summary>
    public double Evaluate(double value)
    {
        if (Math.Abs(length) < Epsilon)
            return value + (startPos - originalStart);
        return startPos + (value - originalStart) * span / length;
    }

    /// <summary>
    /// Whether the value is one of the two original edges of the zone.
    /// </summary>
    public bool IsSnapped(double value)
    {
        return Math.Abs(value - originalStart) < Epsilon || Math.Abs(value - (originalStart + length)) < Epsilon;
    }

    /// <summary>
    /// The moved position of the edge the value lies on.
    /// </summary>
    public double Snap(double value)
    {
        if (Math.Abs(value - originalStart) < Epsilon)
            return startPos;
        return startPos + span;
    }
}
