/// <summary>
/// A value held in one unit that can be read back in another. The value and the resolution are
/// set after construction; conversion is left to the subclass.
/// </summary>
internal abstract class UnitConverterBase
{
    private readonly LengthUnit unit;
    private double value;
    private int resolution;

    protected UnitConverterBase(LengthUnit unit)
    {
        this.unit = unit;
    }

    public LengthUnit GetUnit()
    {
        return unit;
    }

    public void SetValue(double value)
    {
        this.value = value;
    }

    public int GetResolution()
    {
        return resolution;
    }

    public void SetResolution(int resolution)
    {
        this.resolution = resolution;
    }

    /// <summary>
    /// The held value converted from its own unit to the given one.
    /// </summary>
    public virtual double GetValueIn(LengthUnit target)
    {
        return ConvertBetween(unit, target, value);
    }

    public abstract bool IsSupportedUnit(LengthUnit unit);

    protected abstract double ConvertBetween(LengthUnit source, LengthUnit target, double value);

    protected abstract MeasureKind GetMeasureKind();

    protected abstract int MaxValue();

    protected abstract LengthUnit DefaultUnit();
}
