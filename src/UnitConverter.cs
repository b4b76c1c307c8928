/*
 * Static conversions between points, pixels, twips, EMUs, inches, centimetres, millimetres and
 * several scaled integer forms. Points are the common unit: 72 per inch, with 20 twips and 12700
 * EMUs per point, and pixels default to 96 dpi. Methods returning int round through
 * ImageStreamHelper.RoundToInt. The rectangle helpers convert each coordinate separately with the
 * matching scalar method.
 */
using System;
using System.Drawing;

internal static class UnitConverter
{
    /// <summary>
    /// Converts points to pixels at 96 dpi.
    /// </summary>
    public static double PointsToDefaultPixels(double value)
    {
        // For example, 12 points at 96 dpi give 12 / 72 * 96 = 16 pixels.
        return PointsToPixels(value, 96d);
    }

    /// <summary>
    /// Converts points to pixels at the given dpi.
    /// </summary>
    public static double PointsToPixels(double value, double dpi)
    {
        return value / 72d * dpi;
    }

    public static int PointsToRoundedPixels(double value)
    {
        return ImageStreamHelper.RoundToInt(PointsToDefaultPixels(value));
    }

    public static int PointsToRoundedPixelsAt(double value, double dpi)
    {
        return ImageStreamHelper.RoundToInt(PointsToPixels(value, dpi));
    }

    /// <summary>
    /// Converts points to a pixel count.
    /// </summary>
    /// <returns>Value no less than 1.</returns>
    public static int PointsToPixelCount(double value, double dpi)
    {
        // Rounds up and never returns less than 1. For example, 0.1 points at 96 dpi is about 0.13
        // pixels and gives 1, as do zero and negative sizes.
        return Math.Max((int)Math.Ceiling(PointsToPixels(value, dpi)), 1);
    }

    public static Size ScaleSizeToPixels(SizeF size, float scale, double dpi)
    {
        // Both checks throw ArgumentOutOfRangeException before any arithmetic. The scale
        // multiplies the size in points first; for example, 72 by 36 points at scale 2 and 96 dpi
        // gives 192 by 96 pixels.
        if (scale <= 0f)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823320306));
        if (dpi <= 0d)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823320317));

        return new Size(
            PointsToRoundedPixelsAt(size.Width * scale, dpi),
            PointsToRoundedPixelsAt(size.Height * scale, dpi));
    }

    public static double ScaleToCentimetres(double value)
    {
        // Divides by the same factor that CentimetresToScale multiplies by, so the two are
        // inverses apart from rounding.
        return value / 0.0028346457984298468;
    }

    public static int CentimetresToRoundedUnits(double value)
    {
        return ImageStreamHelper.RoundToInt(ScaleToCentimetres(value));
    }

    public static double CentimetresToScale(double value)
    {
        return value * 0.0028346457984298468;
    }

    /// <summary>
    /// Converts pixels at 96 dpi to points.
    /// </summary>
    public static double PixelsToPoints(double value)
    {
        return PixelsToPointsAt(value, 96d);
    }

    public static RectangleF PixelsToPointsRect(RectangleF value)
    {
        // Converts each edge at 96 dpi, so width and height are rebuilt from the converted edges.
        return RectangleF.FromLTRB(
            (float)PixelsToPoints(value.Left),
            (float)PixelsToPoints(value.Top),
            (float)PixelsToPoints(value.Right),
            (float)PixelsToPoints(value.Bottom));
    }

    /// <summary>
    /// Converts pixels at the given dpi to points.
    /// </summary>
    public static double PixelsToPointsAt(double value, double dpi)
    {
        // For example, 96 pixels at 96 dpi give 72 points.
        return value / dpi * 72d;
    }

    /// <summary>
    /// Converts pixels at the given dpi to twips.
    /// </summary>
    public static int ToRoundedTwipsAt(double value, double dpi)
    {
        // Uses 1440 twips per inch, so 96 pixels at 96 dpi give 1440.
        return ImageStreamHelper.RoundToInt(value / dpi * 1440d);
    }

    public static int ScaleRoundedValue(double value, double dpi, double scale)
    {
        return ImageStreamHelper.RoundToInt(value * scale / dpi);
    }

    public static double InchesToPoints(double value)
    {
        return value * 72d;
    }

    public static double PointsToInches(double value)
    {
        return value / 72d;
    }

    public static double CentimetresToPoints(double value)
    {
        // Uses 72 / 2.54 points per centimetre, so 2.54 centimetres give 72 points.
        return value * 2.834645669291339;
    }

    public static double PointsToCentimetres(double value)
    {
        return value / 2.834645669291339;
    }

    public static int CentimetresToRoundedTwips(double value)
    {
        return ImageStreamHelper.RoundToInt(value * 56.69291338582678);
    }

    public static int MillimetresToRoundedPixels(double value)
    {
        return ImageStreamHelper.RoundToInt(MillimetresToPixels(value));
    }

    public static double MillimetresToPixels(double value)
    {
        // Uses 96 pixels per 25.4 millimetres, so 25.4 millimetres give 96 pixels.
        return value * 96d / 25.4;
    }

    public static double InchesToPixels(double value)
    {
        return value * 96d;
    }

    public static double MillimetresToPoints(double value)
    {
        return value * 28.34645669291339;
    }

    public static double PointsToMillimetres(double value)
    {
        return value / 28.34645669291339;
    }

    public static double PicasToPoints(double value)
    {
        return value * 12d;
    }

    public static int HundredthInchToRoundedPixels(int value)
    {
        return ImageStreamHelper.RoundToInt(value * 240d / 100d);
    }

    public static double PointsToPicas(double value)
    {
        return value / 12d;
    }

    public static int HalfPointsToRoundedPixels(double value)
    {
        // Doubles and rounds, the opposite direction of HalfPointsToPoints.
        return ImageStreamHelper.RoundToInt(value * 2d);
    }

    public static double HalfPointsToPoints(int value)
    {
        return value / 2d;
    }

    public static int EighthsToRoundedPoints(double value)
    {
        return ImageStreamHelper.RoundToInt(value * 8d);
    }

    public static double EighthsToPoints(int value)
    {
        return value / 8d;
    }

    public static int TwentyFifthsToRounded(int value)
    {
        return ImageStreamHelper.RoundToInt(value * 2.5);
    }

    public static int PointsToRoundedTwentieths(double value)
    {
        return ImageStreamHelper.RoundToInt(value * 20d);
    }

    public static double TwentiethsToPoints(int value)
    {
        return value / 20d;
    }

    /// <summary>
    /// Converts twips to points.
    /// </summary>
    public static double TwipsToPoints(double value)
    {
        return value / 20d;
    }

    public static double CentimetresFromTwips(int value)
    {
        return value / 56.69291338582678;
    }

    public static double HundredthsInchFromInt(int value)
    {
        return value / 240d;
    }

    public static int TwentiethsToRoundedPixels(int value)
    {
        // Converts twentieths to points, then to rounded 96 dpi pixels; for example, 240 gives 12
        // points and then 16 pixels.
        return PointsToRoundedPixels(TwentiethsToPoints(value));
    }

    public static int InchesToRoundedTwips(double value)
    {
        return ImageStreamHelper.RoundToInt(value * 1440d);
    }

    public static int EmuToRoundedTwips(int value)
    {
        // 12700 EMUs per point divided by 20 twips per point gives 635 EMUs per twip, so 12700
        // EMUs give 20 twips.
        return ImageStreamHelper.RoundToInt(value / 635d);
    }

    public static int TwipsToRoundedEmu(int value)
    {
        return ImageStreamHelper.RoundToInt(value * 635d);
    }

    /// <summary>
    /// Converts points to emu units.
    /// </summary>
    public static int PointsToRoundedEmu(double value)
    {
        // For example, 1.5 points give 19050 EMUs.
        return ImageStreamHelper.RoundToInt(value * 12700d);
    }

    public static RectangleF PointsRectToRoundedEmu(RectangleF value)
    {
        // Each edge is rounded to whole EMUs before being widened back to float.
        return RectangleF.FromLTRB(
            (float)PointsToRoundedEmu(value.Left),
            (float)PointsToRoundedEmu(value.Top),
            (float)PointsToRoundedEmu(value.Right),
            (float)PointsToRoundedEmu(value.Bottom));
    }

    /// <summary>
    /// Converts emu units to points.
    /// </summary>
    public static double EmuToPoints(int value)
    {
        return value / 12700d;
    }

    /// <summary>
    /// Converts emu units to points.
    /// </summary>
    public static double EmuToPointsValue(double value)
    {
        return value / 12700d;
    }

    public static RectangleF EmuRectToPoints(RectangleF value)
    {
        // Unlike the FromLTRB helpers, this converts width and height directly, which matches edge
        // conversion because the scaling is linear.
        return new RectangleF(
            (float)EmuToPointsValue(value.Left),
            (float)EmuToPointsValue(value.Top),
            (float)EmuToPointsValue(value.Width),
            (float)EmuToPointsValue(value.Height));
    }

    public static double PixelsToRoundedEmu(int value)
    {
        // Returns the rounded EMU count widened to double.
        return PointsToRoundedEmu(PixelsToPoints(value));
    }

    /// <summary>
    /// Converts pixels at the given dpi to emu.
    /// </summary>
    public static double PixelsToRoundedEmuAt(int value, double dpi)
    {
        return PointsToRoundedEmu(PixelsToPointsAt(value, dpi));
    }

    public static RectangleF ScaleRectPixelsAt(RectangleF value, double dpi)
    {
        // Each edge is truncated toward zero to whole pixels before conversion, so 10.7 becomes
        // 10.
        return RectangleF.FromLTRB(
            (float)PixelsToRoundedEmuAt((int)value.Left, dpi),
            (float)PixelsToRoundedEmuAt((int)value.Top, dpi),
            (float)PixelsToRoundedEmuAt((int)value.Right, dpi),
            (float)PixelsToRoundedEmuAt((int)value.Bottom, dpi));
    }

    public static RectangleF PixelsRectToRoundedEmu(RectangleF value)
    {
        // Width and height are truncated as lengths, so the resulting right edge can differ from
        // truncating Right; for example, Left 0.5 and Width 0.5 give width 0.
        return new RectangleF(
            (float)PixelsToRoundedEmu((int)value.Left),
            (float)PixelsToRoundedEmu((int)value.Top),
            (float)PixelsToRoundedEmu((int)value.Width),
            (float)PixelsToRoundedEmu((int)value.Height));
    }

    /// <summary>
    /// Gets value in Inches
    /// </summary>
    /// <param name="value"> The value in emu.</param>
    /// <returns>Value in Inches.</returns>
    public static double EmuToInches(int value)
    {
        // 914400 EMUs per inch is 12700 times 72.
        return value / 914400d;
    }

    public static float EmuToPixelsFloat(int value)
    {
        // Goes from EMUs to points, then to 96 dpi pixels; for example, 914400 EMUs give 72 points
        // and 96 pixels.
        return (float)PointsToDefaultPixels(value / 12700d);
    }

    public static RectangleF EmuRectToPixelsFloat(RectangleF value)
    {
        return RectangleF.FromLTRB(
            EmuToPixelsFloat((int)value.Left),
            EmuToPixelsFloat((int)value.Top),
            EmuToPixelsFloat((int)value.Right),
            EmuToPixelsFloat((int)value.Bottom));
    }

    public static double AngleUnitsToDegreesPartial(int value)
    {
        return value / 36000.00000000001;
    }

    public static int PointsTimesDpiToRounded(double value, double dpi)
    {
        // For example, 72000 at 96 dpi gives 96. ScaledDefaultRounded fixes the dpi at 96.
        return ImageStreamHelper.RoundToInt(dpi * value / 72000d);
    }

    public static int ScaledDefaultRounded(int value)
    {
        return PointsTimesDpiToRounded(value, 96d);
    }

    public static int ThousandthsRounded(double value)
    {
        // ThousandthsRounded and ThousandthsToFloat are the pair that the Rectangle, Point and
        // Size helpers use; an int 1500 becomes 1.5f and back.
        return ImageStreamHelper.RoundToInt(value * 1000d);
    }

    public static float ThousandthsToFloat(int value)
    {
        return value / 1000f;
    }

    public static int MultiplyByFifty(int value)
    {
        // Products beyond the int range wrap in the default unchecked context.
        return value * 50;
    }

    public static int DivideByFifty(int value)
    {
        // Integer division truncates toward zero, so 75 gives 1 and -75 gives -1.
        return value / 50;
    }

    public static int ScaleByFiveHundredRounded(double value)
    {
        return ImageStreamHelper.RoundToInt(value * 500d);
    }

    public static float FiveHundredthsToFloat(int value)
    {
        return value / 500f;
    }

    public static RectangleF RectangleToRectangleF(Rectangle value)
    {
        return new RectangleF(
            ThousandthsToFloat(value.X),
            ThousandthsToFloat(value.Y),
            ThousandthsToFloat(value.Width),
            ThousandthsToFloat(value.Height));
    }

    public static PointF PointToPointF(Point value)
    {
        return new PointF(
            ThousandthsToFloat(value.X),
            ThousandthsToFloat(value.Y));
    }

    public static SizeF SizeToSizeF(Size value)
    {
        return new SizeF(ThousandthsToFloat(value.Width), ThousandthsToFloat(value.Height));
    }

    public static Rectangle RectangleFToRectangle(RectangleF value)
    {
        return new Rectangle(
            ThousandthsRounded(value.X),
            ThousandthsRounded(value.Y),
            ThousandthsRounded(value.Width),
            ThousandthsRounded(value.Height));
    }

    public static Point PointFToPoint(PointF value)
    {
        return new Point(ThousandthsRounded(value.X), ThousandthsRounded(value.Y));
    }

    public static float ThousandthsToPicasFloat(int value)
    {
        // Converts thousandths to units, then divides by 12, so 12000 gives 1.
        return (float)(value / 1000f) / 12f;
    }

    public static Color2 NormalizeColorTriple(Color2 value)
    {
        // When IsOpaque is false, returns a new Color2 built from the input's hub, huc and hud
        // results. An opaque value is returned unchanged.
        if (!value.IsOpaque())
            return new Color2(value.hub(), value.huc(), value.hud());
        return value;
    }

    public static double FixedPointToDouble(int value)
    {
        // Sixteen fractional bits, so 98304 gives 1.5.
        return value / 65536d;
    }

    public static int DoubleToFixedPoint(double value)
    {
        // Clamping before scaling keeps large inputs in range; the upper bound times 65536 rounds
        // to 2147483647, which is int.MaxValue.
        if (value > 32767.99998474121)
            value = 32767.99998474121;
        else if (value < -32768.99998474121)
            value = -32768.99998474121;
        return ImageStreamHelper.RoundToInt(value * 65536d);
    }

    public static double SixtyThousandthsToAngle(double value)
    {
        // Divides by 60000 before calling AngleMath.ToRadians; for example, 5400000 becomes 90
        // before conversion.
        return AngleMath.ToRadians(value / 60000d);
    }

    public static double AngleToSixtyThousandths(double value)
    {
        // Applies AngleMath.ToDegrees first, then multiplies by 60000.
        return AngleMath.ToDegrees(value) * 60000d;
    }

    public static double DegreesToSixtyThousandths(double value)
    {
        return value * 60000d;
    }

    public static double SixtyThousandthsToDegrees(double value)
    {
        return value / 60000d;
    }
}
