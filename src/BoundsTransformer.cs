/// <summary>
/// A colour transform driven by a single amount (a fraction, a factor or a fraction of a full
/// turn, as the transform reads it).
/// </summary>
internal abstract class BoundsTransformer : Adjuster
{
    private double amount;

    public double GetAmount()
    {
        return amount;
    }

    public void SetAmount(double value)
    {
        amount = value;
    }

    /// <summary>
    /// A new transform of the same kind, without settings.
    /// </summary>
    protected abstract BoundsTransformer CreateInstance();

    /// <summary>
    /// The copy is a new transform of the same kind holding the same amount.
    /// </summary>
    public override Adjuster Clone()
    {
        BoundsTransformer copy = CreateInstance();
        copy.amount = amount;
        return copy;
    }
}
