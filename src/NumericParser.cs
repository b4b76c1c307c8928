using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Parses a number, falling back to measuring the text.
/// </summary>
internal sealed class NumericParser
{
    public static double ReadNumber(string text, IMeasurer measurer)
    {
        double value = NumberFormatter2.Parse(text);
        if (!double.IsNaN(value))
        {
            return value;
        }
        return measurer.Measure(text);
    }
}
