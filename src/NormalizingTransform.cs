/*
 * Replaces a color's value with an AngleCalculator2 result at angle GetAmount, keeping the
 * original base. CreateInstance supplies fresh instances.
 */
using System;

internal sealed class NormalizingTransform : BoundsTransformer
{
	public NormalizingTransform() { }

	public override Color2 ApplyTransform(Color2 value)
	{
		AngleCalculator2 calculator = new AngleCalculator2(value);
		calculator.SetAngle(GetAmount());
		return new Color2(value.Base(), calculator.ToColor());
	}

	protected override BoundsTransformer CreateInstance()
	{
		return new NormalizingTransform();
	}
}
