/// <summary>
/// What the element parser reads for a writer element: two flags, an angle, a primary pair of
/// values and a secondary pair.
/// </summary>
internal class ElementWriter
{
    private bool firstFlag;
    private bool secondFlag;
    private Angle angle;
    private double primaryX;
    private double primaryY;
    private double secondaryX;
    private double secondaryY;

    public ElementWriter()
    {
    }

    public void SetFlipHorizontal(bool value)
    {
        firstFlag = value;
    }

    public void SetFlipVertical(bool value)
    {
        secondFlag = value;
    }

    public void SetAngle(Angle value)
    {
        angle = value;
    }

    public void SetOffsetX(double value)
    {
        primaryX = value;
    }

    public void SetOffsetY(double value)
    {
        primaryY = value;
    }

    public void SetExtentX(double value)
    {
        secondaryX = value;
    }

    public void SetExtentY(double value)
    {
        secondaryY = value;
    }

    /// <summary>
    /// The first flag: the shape is mirrored left to right about its centre.
    /// </summary>
    public bool GetFlipHorizontal()
    {
        return firstFlag;
    }

    /// <summary>
    /// The second flag: the shape is mirrored top to bottom about its centre.
    /// </summary>
    public bool GetFlipVertical()
    {
        return secondFlag;
    }

    /// <summary>
    /// The clockwise rotation about the shape's centre, or null when none was read.
    /// </summary>
    public Angle GetAngle()
    {
        return angle;
    }

    /// <summary>
    /// The primary pair: where the shape's box starts in its parent's coordinates.
    /// </summary>
    public double GetOffsetX()
    {
        return primaryX;
    }

    public double GetOffsetY()
    {
        return primaryY;
    }

    /// <summary>
    /// The secondary pair: the width and height of the shape's box.
    /// </summary>
    public double GetExtentX()
    {
        return secondaryX;
    }

    public double GetExtentY()
    {
        return secondaryY;
    }
}
