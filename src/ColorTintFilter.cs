/*
 * Builds a new color whose second component is raised by the filter amount scaled to the 0–255
 * range.
 */
using System;

internal sealed class ColorTintFilter : BoundsTransformer
{
    public override Color2 ApplyTransform(Color2 source)
    {
        // The scaled amount is rounded to even: an amount of 0.5 gives 127.5 and adds 128. No
        // clamping happens here.
        return new Color2(source.qvf(), source.hub() + (int)Math.Round(255d * this.GetAmount()), source.huc(), source.hud());
    }

    /// <summary>
    /// Creates this instance.
    /// </summary>
    /// <returns></returns>
    protected override BoundsTransformer CreateInstance()
    {
        return new ColorTintFilter();
    }
}
