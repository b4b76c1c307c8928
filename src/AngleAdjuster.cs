using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Rotates the hue of a color by half a turn.
/// </summary>
internal sealed class AngleAdjuster : Adjuster
{
    public override Color2 ApplyTransform(Color2 color)
    {
        AngleCalculator2 calculator = new AngleCalculator2(color);
        double hue = calculator.GetHue() + 0.5;
        if (hue > 1d)
        {
            hue--;
        }
        calculator.SetHue(hue);
        return calculator.ToColor();
    }

    public override Adjuster Clone()
    {
        return new AngleAdjuster();
    }
}
