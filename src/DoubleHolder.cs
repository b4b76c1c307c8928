/// <summary>
/// Holds one mutable double, which the two Value overloads read and set.
/// </summary>
internal sealed class DoubleHolder
{
    private double value;
    public DoubleHolder()
    {
    }
    public double Value()
    {
        return this.value;
    }
    public void Value(double value)
    {
        this.value = value;
    }
}
