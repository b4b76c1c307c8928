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

    public void cxe(bool value)
    {
        firstFlag = value;
    }

    public void cxi(bool value)
    {
        secondFlag = value;
    }

    public void cxe(Angle value)
    {
        angle = value;
    }

    public void cxe(double value)
    {
        primaryX = value;
    }

    public void cxi(double value)
    {
        primaryY = value;
    }

    public void cxj(double value)
    {
        secondaryX = value;
    }

    public void cxk(double value)
    {
        secondaryY = value;
    }
}
