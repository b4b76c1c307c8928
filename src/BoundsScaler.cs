using System;

/// <summary>
/// Scales the last component of a value by the current scale factor.
/// </summary>
internal sealed class BoundsScaler : BoundsTransformer
{
    public BoundsScaler()
    {
    }
    /// <summary>Accounts for the scaling factor.</summary>
    public override Color2 ApplyTransform(Color2 a)
    {
        // Only the fourth component is scaled and then rounded; for example, 10 at scale 1.5 gives
        // 15.
        return new Color2(a.GetAlpha(), a.GetRed(), a.GetGreen(), (int) Math.Round((double) (a.GetBlue() * this.GetAmount())));
    }
    /// <summary>
    ///     <para>Creates a new empty instance of this transformer.</para>
    /// </summary>
    protected override BoundsTransformer CreateInstance()
    {
        // The copy is empty, and shares no state with this instance.
        return (BoundsTransformer) new BoundsScaler();
    }
}
