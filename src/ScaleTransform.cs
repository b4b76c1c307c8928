/*
 * Scales only the red channel by GetAmount, rounding to the nearest int, while alpha, green and
 * blue pass through unchanged.
 */
using System;

internal sealed class ScaleTransform : BoundsTransformer
{
	public ScaleTransform() : base()
	{
	}

	public override Color2 ApplyTransform(Color2 color)
	{
		return new Color2(color.GetAlpha(), (int)Math.Round(color.GetRed() * this.GetAmount()), color.GetGreen(), color.GetBlue());
	}

	protected override BoundsTransformer CreateInstance()
	{
		return new ScaleTransform();
	}
}
