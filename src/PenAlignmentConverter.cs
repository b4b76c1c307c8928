/*
 * Converts DrPenAlignment values to and from text for its base converter. Parsing ignores case, so
 * "inset" and "INSET" both give Inset. Formatting returns the capitalized name, so Format output
 * parses back to the same value. Any other text or value throws ArgumentException.
 */
using System;
using Aspose.Foundation.Drawing;

/// <summary>
/// Pen alignment converter.
/// </summary>
internal sealed class PenAlignmentConverter : EnumConverterBase
{
	#region Constructor

	public PenAlignmentConverter() { }

	#endregion

	#region Methods

	protected override System.Enum Parse(string value)
	{
		switch (value.ToUpper())
		{
			case ("CENTER"): return DrPenAlignment.Center;
			case ("INSET"): return DrPenAlignment.Inset;
			case ("OUTSET"): return DrPenAlignment.Outset;
			case ("LEFT"): return DrPenAlignment.Left;
			case ("RIGHT"): return DrPenAlignment.Right;
		}

		throw new ArgumentException();
	}

	protected override string Format(System.Enum value)
	{
		switch ((DrPenAlignment)((object)value))
		{
			case (DrPenAlignment.Center): return "Center";
			case (DrPenAlignment.Inset): return "Inset";
			case (DrPenAlignment.Outset): return "Outset";
			case (DrPenAlignment.Left): return "Left";
			case (DrPenAlignment.Right): return "Right";
		}

		throw new ArgumentException();
	}

	#endregion
}
