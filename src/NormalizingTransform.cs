using System;

internal sealed class NormalizingTransform : BoundsTransformer
{
	public NormalizingTransform() { }

	/// <summary>
	/// The base part is kept; only the angle-adjusted result is replaced, using the current
	/// settings' angle.
	/// </summary>
	public override Color2 Convert(Color2 value)
	{
		AngleCalculator2 calculator = new AngleCalculator2(value);
		calculator.SetAngle(GetSettings().Angle());
		return new Color2(value.Base(), calculator.Result());
	}

	/// <summary>
	/// The copy is a fresh instance, since this transform keeps no state of its own.
	/// </summary>
	protected override BoundsTransformer Copy()
	{
		return new NormalizingTransform();
	}
}
