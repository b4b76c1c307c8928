/*
 * Returns the Euclidean length of a three-component vector, the square root of the sum of squares:
 * (3, 4, 0) gives 5.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class VectorMagnitude : IInterpolator
{
	public VectorMagnitude()
	{
	}

	public double Interpolate(double x, double y, double z)
	{
		return Math.Sqrt(x * x + y * y + z * z);
	}
}
