/// <summary>
/// Writes the records of a shape outline to the package output as bit fields: style changes, moves,
/// straight and curved edges, and the end record. Edges are relative to the current point, which
/// this target tracks. A selected fill or line style is written in one bit, as the shapes written
/// here carry one style of each.
/// </summary>
internal sealed class PathTarget
{
    private readonly PackageContext context;
    private int currentX;
    private int currentY;

    public PathTarget(PackageContext context)
    {
        this.context = context;
    }

    /// <summary>
    /// X of the current point.
    /// </summary>
    public int GetCurrentX()
    {
        return currentX;
    }

    /// <summary>
    /// Y of the current point.
    /// </summary>
    public int GetCurrentY()
    {
        return currentY;
    }

    /// <summary>
    /// Selects the first fill style for the edges that follow.
    /// </summary>
    public void SelectFillStyle()
    {
        WriteStyleChange(false, false, true, false);
        context.Output().WriteValue(1, 1, false);
    }

    /// <summary>
    /// Selects the first line style for the edges that follow.
    /// </summary>
    public void SelectLineStyle()
    {
        WriteStyleChange(false, true, false, false);
        context.Output().WriteValue(1, 1, false);
    }

    /// <summary>
    /// Moves the current point to an absolute position, starting a new figure.
    /// </summary>
    public void MoveTo(int x, int y)
    {
        ChunkStreamWriter output = context.Output();
        WriteStyleChange(false, false, false, true);
        int bitCount = System.Math.Max(ChunkStreamWriter.SignedBitCount(x), ChunkStreamWriter.SignedBitCount(y));
        output.WriteValue(bitCount, 5, false);
        output.WriteValue(x, bitCount, true);
        output.WriteValue(y, bitCount, true);
        currentX = x;
        currentY = y;
    }

    /// <summary>
    /// A straight edge by the given deltas, always in the general form that carries both.
    /// </summary>
    public void WriteStraightEdge(int deltaX, int deltaY)
    {
        ChunkStreamWriter output = context.Output();
        int bitCount = EdgeBitCount(deltaX, deltaY);
        output.WriteValue(1, 1, false);
        output.WriteValue(1, 1, false);
        output.WriteValue(bitCount - 2, 4, false);
        output.WriteValue(1, 1, false);
        output.WriteValue(deltaX, bitCount, true);
        output.WriteValue(deltaY, bitCount, true);
        currentX += deltaX;
        currentY += deltaY;
    }

    /// <summary>
    /// A quadratic curve: the control point relative to the current point, then the end point
    /// relative to the control point.
    /// </summary>
    public void WriteCurvedEdge(int controlDeltaX, int controlDeltaY, int anchorDeltaX, int anchorDeltaY)
    {
        ChunkStreamWriter output = context.Output();
        int bitCount = System.Math.Max(EdgeBitCount(controlDeltaX, controlDeltaY), EdgeBitCount(anchorDeltaX, anchorDeltaY));
        output.WriteValue(1, 1, false);
        output.WriteValue(0, 1, false);
        output.WriteValue(bitCount - 2, 4, false);
        output.WriteValue(controlDeltaX, bitCount, true);
        output.WriteValue(controlDeltaY, bitCount, true);
        output.WriteValue(anchorDeltaX, bitCount, true);
        output.WriteValue(anchorDeltaY, bitCount, true);
        currentX += controlDeltaX + anchorDeltaX;
        currentY += controlDeltaY + anchorDeltaY;
    }

    /// <summary>
    /// Ends the outline and pads it to a whole byte, so the next shape starts on a byte.
    /// </summary>
    public void WriteEndRecord()
    {
        ChunkStreamWriter output = context.Output();
        output.WriteValue(0, 6, false);
        output.Align();
    }

    private void WriteStyleChange(bool newStyles, bool lineStyle, bool fillStyle0, bool moveTo)
    {
        ChunkStreamWriter output = context.Output();
        output.WriteValue(0, 1, false);
        output.WriteValue(newStyles ? 1 : 0, 1, false);
        output.WriteValue(lineStyle ? 1 : 0, 1, false);
        output.WriteValue(0, 1, false);
        output.WriteValue(fillStyle0 ? 1 : 0, 1, false);
        output.WriteValue(moveTo ? 1 : 0, 1, false);
    }

    /// <summary>
    /// Edge fields are stored as a 4-bit count less two, so they are at least two bits wide.
    /// </summary>
    private static int EdgeBitCount(int deltaX, int deltaY)
    {
        return System.Math.Max(2, System.Math.Max(ChunkStreamWriter.SignedBitCount(deltaX), ChunkStreamWriter.SignedBitCount(deltaY)));
    }
}
