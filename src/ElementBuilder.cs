/// <summary>
/// The full element the parser reads: the writer element's values plus two more pairs of values.
/// </summary>
internal sealed class ElementBuilder : ElementWriter
{
    private double thirdX;
    private double thirdY;
    private double fourthX;
    private double fourthY;

    public ElementBuilder()
    {
    }

    public void SetChildOffsetX(double value)
    {
        thirdX = value;
    }

    public void SetChildOffsetY(double value)
    {
        thirdY = value;
    }

    public void SetChildExtentX(double value)
    {
        fourthX = value;
    }

    public void SetChildExtentY(double value)
    {
        fourthY = value;
    }

    /// <summary>
    /// The third pair: where the children's coordinate space starts.
    /// </summary>
    public double GetChildOffsetX()
    {
        return thirdX;
    }

    public double GetChildOffsetY()
    {
        return thirdY;
    }

    /// <summary>
    /// The fourth pair: the size of the children's coordinate space, which is stretched over the
    /// box.
    /// </summary>
    public double GetChildExtentX()
    {
        return fourthX;
    }

    public double GetChildExtentY()
    {
        return fourthY;
    }
}
