using System;

/// <summary>
/// Holds a colour as hue, saturation and lightness, each a fraction from 0 to 1 (the hue as a
/// fraction of a full turn), so a transform can change one of them and read the colour back.
/// The alpha of the source colour is kept.
/// </summary>
internal sealed class AngleCalculator2
{
    private readonly int alpha;
    private double hue;
    private double saturation;
    private double lightness;

    public AngleCalculator2(Color2 color)
    {
        alpha = color.qvf();
        double r = color.hub() / 255d;
        double g = color.huc() / 255d;
        double b = color.hud() / 255d;
        double max = Math.Max(r, Math.Max(g, b));
        double min = Math.Min(r, Math.Min(g, b));
        double delta = max - min;
        lightness = (max + min) / 2d;
        if (delta == 0d)
        {
            hue = 0d;
            saturation = 0d;
            return;
        }
        saturation = lightness <= 0.5d ? delta / (max + min) : delta / (2d - max - min);
        double h;
        if (max == r)
        {
            h = (g - b) / delta;
        }
        else if (max == g)
        {
            h = 2d + (b - r) / delta;
        }
        else
        {
            h = 4d + (r - g) / delta;
        }
        hue = Wrap(h / 6d);
    }

    public double GetHue()
    {
        return hue;
    }

    public void SetHue(double value)
    {
        hue = value;
    }

    /// <summary>
    /// Sets the hue, given as a fraction of a full turn.
    /// </summary>
    public void SetAngle(double value)
    {
        SetHue(Wrap(value));
    }

    /// <summary>
    /// Turns the hue by the given fraction of a full turn, wrapping round to stay within one turn.
    /// </summary>
    public void RotateHue(double turn)
    {
        hue = Wrap(hue + turn);
    }

    public double GetLightness()
    {
        return lightness;
    }

    /// <summary>
    /// Values outside 0 to 1 are clamped.
    /// </summary>
    public void SetLightness(double value)
    {
        lightness = Math.Max(0d, Math.Min(1d, value));
    }

    /// <summary>
    /// The colour for the current hue, saturation and lightness, with the source alpha.
    /// </summary>
    public Color2 ToColor()
    {
        if (saturation == 0d)
        {
            int grey = ToByte(lightness);
            return new Color2(alpha, grey, grey, grey);
        }
        double q = lightness < 0.5d ? lightness * (1d + saturation) : lightness + saturation - lightness * saturation;
        double p = 2d * lightness - q;
        return new Color2(alpha,
            ToByte(HueToChannel(p, q, hue + 1d / 3d)),
            ToByte(HueToChannel(p, q, hue)),
            ToByte(HueToChannel(p, q, hue - 1d / 3d)));
    }

    private static double HueToChannel(double p, double q, double t)
    {
        t = Wrap(t);
        if (t < 1d / 6d)
        {
            return p + (q - p) * 6d * t;
        }
        if (t < 0.5d)
        {
            return q;
        }
        if (t < 2d / 3d)
        {
            return p + (q - p) * (2d / 3d - t) * 6d;
        }
        return p;
    }

    private static double Wrap(double value)
    {
        value -= Math.Floor(value);
        return value >= 1d ? 0d : value;
    }

    private static int ToByte(double value)
    {
        return (int)Math.Round(value * 255d);
    }
}
