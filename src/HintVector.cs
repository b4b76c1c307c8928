/// <summary>
/// A vector of the hinting engine's graphics state (freedom, projection, dual projection).
/// </summary>
internal sealed class HintVector
{
    private double x;
    private double y;

    public HintVector(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public void Set(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double GetX()
    {
        return x;
    }

    public double GetY()
    {
        return y;
    }
}
