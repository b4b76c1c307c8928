/// <summary>
/// Multiplies a color's lightness, as AngleCalculator2 reports it, by GetAmount and keeps the
/// original alpha; e.g. lightness 0.6 and amount 0.5 give 0.3.
/// </summary>
internal sealed class ScaleFilter : BoundsTransformer
{
    public ScaleFilter()
    {
    }

    public override Color2 ApplyTransform(Color2 value)
    {
        AngleCalculator2 calculator = new AngleCalculator2(value);
        calculator.SetLightness(calculator.GetLightness() * GetAmount());
        return new Color2(value.GetAlpha(), calculator.ToColor());
    }

    protected override BoundsTransformer CreateInstance()
    {
        return new ScaleFilter();
    }
}
