/*
 * Holds an angle as a double in the units that UnitConverter.DegreesToSixtyThousandths produces,
 * and turns it back into degrees or radians through UnitConverter. Only Create wraps the value
 * into one turn; the constructors and FromDegrees keep it as given. Equality and hashing use the
 * stored double exactly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class Angle
{
	private double value;

	public Angle()
	{
		this.value = 0.0;
	}

	public Angle(double value)
	{
		this.value = value;
	}

	public static Angle Create(double value)
	{
		Angle angle = new Angle(value);
		angle.Normalize();
		return angle;
	}

	public static Angle FromDegrees(double value)
	{
		return new Angle(UnitConverter.DegreesToSixtyThousandths(value));
	}

	public bool IsEqualTo(Angle other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		return other.value.Equals(this.value);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		if (obj.GetType() != typeof(Angle))
		{
			return false;
		}
		return this.IsEqualTo((Angle)obj);
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	private void Normalize()
	{
		double fullCircle = UnitConverter.DegreesToSixtyThousandths(360.0);
		if (Math.Abs(this.value) > fullCircle)
		{
			this.value %= fullCircle;
		}
		while (this.value < 0.0)
		{
			this.value += fullCircle;
		}
	}

	public double GetSixtyThousandths()
	{
		return this.value;
	}

	public double GetRadians()
	{
		return UnitConverter.SixtyThousandthsToAngle(this.GetSixtyThousandths());
	}

	public double GetDegrees()
	{
		return UnitConverter.SixtyThousandthsToDegrees(this.GetSixtyThousandths());
	}
}
