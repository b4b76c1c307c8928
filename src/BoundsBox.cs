/*
 * A box of four double edges (left, top, right and bottom) that starts at zero unless all four
 * values are passed in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class BoundsBox
{
	public double Left;

	public double Top;

	public double Right;

	public double Bottom;

	public BoundsBox()
	{
		Left = 0.0;
		Top = 0.0;
		Right = 0.0;
		Bottom = 0.0;
	}

	/// <summary>
	/// Stores the values as given; nothing orders left against right or top against bottom.
	/// </summary>
	public BoundsBox(double left, double top, double right, double bottom)
	{
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}
}
