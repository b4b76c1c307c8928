/*
 * Converts 8-bit sRGB components to linear light and back with the sRGB transfer curve, clamping
 * out-of-range input.
 */
using System;

internal sealed class SrgbConverter
{
    public static double ToLinear(int component)
    {
        // Components are divided by 255, so values below 0 give 0 and values above 255 give 1.
        double d = (double) component / (double) byte.MaxValue;
        if (d < 0.0)
            return 0.0;
        if (d <= 0.04045)
            return d / 12.92;
        return d <= 1.0 ? Math.Pow((d + 0.055) / 1.055, 2.4) : 1.0;
    }

    public static int ToSrgb(double linear)
    {
        double d = 0.0;
        if (linear < 0.0)
            d = 0.0;
        else if (linear <= 0.0031308)
            d = linear * 12.92;
        else if (linear < 1.0)
            d = 1.055 * Math.Pow(linear, 5.0 / 12.0) - 0.055;
        else
            d = 1.0;
        // Example: 0.5 becomes about 0.7354, which times 255 is about 187.52 and rounds to 188.
        return (int) Math.Round(d * (double) byte.MaxValue);
    }
}
