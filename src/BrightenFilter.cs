/*
 * Builds a new color that keeps the first three components and raises the fourth by an
 * amount-scaled offset.
 */
using System;

internal sealed class BrightenFilter : BoundsTransformer
{
    public BrightenFilter()
    {
    }

    public override Color2 ApplyTransform(Color2 color)
    {
        // An amount of 0.2 gives Math.Round(255.0 * 0.2), which is 51 added to the fourth
        // component.
        return new Color2(color.qvf(), color.hub(), color.huc(), color.hud() + (int)Math.Round(255.0 * this.GetAmount()));
    }

    protected override BoundsTransformer CreateInstance()
    {
        return new BrightenFilter();
    }

}
