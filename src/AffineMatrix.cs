/*
 * Represents a 2D affine map as six doubles A to F, where a point goes to x' = A·x + C·y + E and
 * y' = B·x + D·y + F. The getters and setters each read or write one slot of a single array. The
 * point and vector methods apply that map or solve it backwards, and Multiply composes two
 * matrices into a new one.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class AffineMatrix : ICloneable
{
	/// <summary>
	/// Holds A, B, C, D, E, F at indices 0 to 5; the parameterless constructor fills it with the
	/// identity map.
	/// </summary>
	private double[] elements;

	public AffineMatrix()
	{
		elements = new double[]
		{
			1.0,
			0.0,
			0.0,
			1.0,
			0.0,
			0.0
		};
	}

	/// <summary>
	/// Keeps the caller's array itself rather than a copy, so later writes through either side show
	/// in both; a length other than six throws ArgumentException.
	/// </summary>
	public AffineMatrix(double[] values)
	{
		if (values.Length != 6)
		{
			throw new ArgumentException();
		}
		elements = values;
	}

	public double A()
	{
		return elements[0];
	}

	public void SetA(double value)
	{
		elements[0] = value;
	}

	public double B()
	{
		return elements[1];
	}

	public void SetB(double value)
	{
		elements[1] = value;
	}

	public double C()
	{
		return elements[2];
	}

	public void SetC(double value)
	{
		elements[2] = value;
	}

	public double D()
	{
		return elements[3];
	}

	public void SetD(double value)
	{
		elements[3] = value;
	}

	public double E()
	{
		return elements[4];
	}

	public void SetE(double value)
	{
		elements[4] = value;
	}

	public double F()
	{
		return elements[5];
	}

	public void SetF(double value)
	{
		elements[5] = value;
	}

	public void TransformPoint(double x, double y, out double resultX, out double resultY)
	{
		resultX = this.A() * x + this.C() * y + this.E();
		resultY = this.B() * x + this.D() * y + this.F();
	}

	/// <summary>
	/// Solves the forward map for the source point by dividing by the determinant A·D − C·B; a
	/// singular matrix gives infinite or NaN results from double division rather than an exception.
	/// </summary>
	public void InverseTransformPoint(double x, double y, out double resultX, out double resultY)
	{
		resultX = (this.D() * x - this.C() * y + this.C() * this.F() - this.D() * this.E()) / (this.A() * this.D() - this.C() * this.B());
		resultY = (this.A() * y - this.B() * x + this.B() * this.E() - this.A() * this.F()) / (this.A() * this.D() - this.C() * this.B());
	}

	public void InverseTransformVector(double x, double y, out double resultX, out double resultY)
	{
		resultX = (this.D() * x - this.C() * y) / (this.A() * this.D() - this.C() * this.B());
		resultY = (this.A() * y - this.B() * x) / (this.A() * this.D() - this.C() * this.B());
	}

	/// <summary>
	/// Same as TransformPoint without the E and F terms, so a direction is turned and scaled but
	/// not shifted.
	/// </summary>
	public void TransformVector(double x, double y, out double resultX, out double resultY)
	{
		resultX = this.A() * x + this.C() * y;
		resultY = this.B() * x + this.D() * y;
	}

	/// <summary>
	/// The result applies this matrix first and then other: with this E = 1 and other A = 2, point
	/// 0 goes to 1 and then 2, and the result's E is 1·2 + 0 + 0 = 2.
	/// </summary>
	public AffineMatrix Multiply(AffineMatrix other)
	{
		AffineMatrix result = new AffineMatrix();
		result.SetA(this.A() * other.A() + this.B() * other.C());
		result.SetB(this.A() * other.B() + this.B() * other.D());
		result.SetC(this.C() * other.A() + this.D() * other.C());
		result.SetD(this.C() * other.B() + this.D() * other.D());
		result.SetE(this.E() * other.A() + this.F() * other.C() + other.E());
		result.SetF(this.E() * other.B() + this.F() * other.D() + other.F());
		return result;
	}

	public double[] ToArray()
	{
		return (double[])elements.Clone();
	}

	[IndexerName("Element2")]
	public double this[int index]
	{
		get
		{
			return elements[index];
		}
	}

	object ICloneable.Clone()
	{
		return new AffineMatrix((double[])elements.Clone());
	}
}
