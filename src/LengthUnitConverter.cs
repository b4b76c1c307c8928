/*
 * Converts a length between centimetres, millimetres, Q, picas, points, pixels and inches at a
 * resolution that defaults to 72, where the resolution is the number of points per inch.
 * Percentage is accepted as a unit but treated as relative: ConvertFrom resolves it against a
 * reference converter, while ConvertBetween passes percentage values through unchanged. Each ratio
 * that depends on the resolution is computed on first use and cached in a field, where 0 means not
 * yet computed. GetValueIn checks the requested unit before deferring to the base class.
 */
using System;

internal sealed class LengthUnitConverter : UnitConverterBase
{
    /// <summary>
    /// Uses 72 as the resolution, which makes one inch equal 72 points.
    /// </summary>
    public LengthUnitConverter(LengthUnit unit, double value) : this(unit, value, 72) { }
    
    public LengthUnitConverter(LengthUnit unit, double value, int resolution) : base(unit)
    {
        // An unsupported unit is rejected before the resolution or value is set.
        if (!IsSupportedUnit(unit))
            throw new System.ArgumentException(string.Format(StringTable.Lookup(-823317419), unit));

        SetResolution(resolution);
        SetValue(value);
    }

    private int GetDpi()
    {
        // A resolution of 0 is never cached, so it is fetched again on each call.
        if (dpi == 0)
            dpi = GetResolution();
        return dpi;
    }

    private double PointsPerCm()
    {
        // 72 / 2.54 ≈ 28.35 points per centimetre at 72 dpi.
        if (pointsPerCm == 0)
            pointsPerCm = GetDpi() / 2.54;
        return pointsPerCm;
    }

    private double PointsPerMm()
    {
        // 72 / 25.4 ≈ 2.835 points per millimetre at 72 dpi.
        if (pointsPerMm == 0)
            pointsPerMm = GetDpi() / 25.4;
        return pointsPerMm;
    }

    private double PointsPerQ()
    {
        // One inch is 101.6 Q (25.4 mm times 4 Q per mm), so at 72 dpi a Q is about 0.709 points.
        if (pointsPerQ == 0)
            pointsPerQ = GetDpi() / 101.6;
        return pointsPerQ;
    }

    /// <summary>
    /// Floating-point division: at 72 dpi the result is 6 and at 100 dpi it is about 8.33.
    /// </summary>
    private double PicasPerInch()
    {
        if (picasPerInch == 0)
            picasPerInch = GetDpi() / 12.0;
        return picasPerInch;
    }

    private double PicasPerCm()
    {
        // At 72 dpi, 28.35 / 12 ≈ 2.36 picas per centimetre.
        if (picasPerCm == 0)
            picasPerCm = PointsPerCm() / 12;
        return picasPerCm;
    }

    private double PicasPerMm()
    {
        if (picasPerMm == 0)
            picasPerMm = PointsPerMm() / 12;
        return picasPerMm;
    }

    private double PicasPerQ()
    {
        // A centimetre holds 40 Q, so the value per Q is the per-centimetre value divided by 40.
        if (picasPerQ == 0)
            picasPerQ = PicasPerCm() / 40;
        return picasPerQ;
    }

    private double PixelsPerInch()
    {
        // Pixels per inch = dpi / 0.75, which is 96 at 72 dpi.
        if (pixelsPerInch == 0)
            pixelsPerInch = GetDpi() / 0.75;
        return pixelsPerInch;
    }

    private double PixelsPerCm()
    {
        // At 72 dpi, 28.35 / 0.75 ≈ 37.8 pixels per centimetre.
        if (pixelsPerCm == 0)
            pixelsPerCm = PointsPerCm() / 0.75;
        return pixelsPerCm;
    }

    private double PixelsPerMm()
    {
        if (pixelsPerMm == 0)
            pixelsPerMm = PointsPerMm() / 0.75;
        return pixelsPerMm;
    }

    private double PixelsPerQ()
    {
        if (pixelsPerQ == 0)
            pixelsPerQ = PixelsPerCm() / 40;
        return pixelsPerQ;
    }

    public bool IsAbsolute()
    {
        // Only Percentage counts as relative; every other supported unit is absolute.
        return !(GetUnit() == LengthUnit.Percentage);
    }

    protected override MeasureKind GetMeasureKind()
    {
        return MeasureKind.Length;
    }

    protected override int MaxValue()
    {
        return 10000;
    }

    protected override LengthUnit DefaultUnit()
    {
        return LengthUnit.Pt;
    }

    public override bool IsSupportedUnit(LengthUnit unit)
    {
        return unit == LengthUnit.Cm || unit == LengthUnit.Mm || unit == LengthUnit.Q || unit == LengthUnit.Pc || unit == LengthUnit.Pt || unit == LengthUnit.Px || unit == LengthUnit.In || unit == LengthUnit.Percentage;
    }

    public override double GetValueIn(LengthUnit unit)
    {
        if (!IsSupportedUnit(unit))
            throw new System.ArgumentException(string.Format(StringTable.Lookup(-823317419), unit));

        // An absolute value has no reference to be a percentage of, so asking for it as a
        // percentage throws.
        if (unit == LengthUnit.Percentage && IsAbsolute())
            throw new System.ArgumentException(StringTable.Lookup(-823317404));

        return base.GetValueIn(unit);
    }

    public double ConvertFrom(LengthUnit unit, LengthUnitConverter reference)
    {
        // Absolute values, and requests for a percentage, need no reference. Otherwise the
        // reference is converted to the unit and scaled: a reference of 200 pt at 25% gives 200 ·
        // 25 / 100 = 50 pt.
        if (IsAbsolute() || unit == LengthUnit.Percentage)
            return GetValueIn(unit);
        double referenceValue = reference.GetValueIn(unit);
        double percentage = GetValueIn(LengthUnit.Percentage);
        return referenceValue * percentage / 100;
    }

    protected override double ConvertBetween(LengthUnit source, LengthUnit target, double value)
    {
        if (source == target)
            return value;

        // A percentage crosses units unchanged here; scaling against a reference happens only in
        // ConvertFrom.
        if (source == LengthUnit.Percentage || target == LengthUnit.Percentage)
            return value;

        switch (source)
        {
            case LengthUnit.Cm:
                switch (target)
                {
                    case LengthUnit.Mm:
                        return value * 10;
                    case LengthUnit.Pt:
                        // At 72 dpi, 2 cm becomes 2 · 28.35 ≈ 56.7 pt.
                        return value * PointsPerCm();
                    case LengthUnit.Q:
                        return value * 40;
                    case LengthUnit.In:
                        return value / 2.54;
                    case LengthUnit.Pc:
                        return value * PicasPerCm();
                    case LengthUnit.Px:
                        return value * PixelsPerCm();
                }
                break;

            case LengthUnit.Mm:
                switch (target)
                {
                    case LengthUnit.Cm:
                        return value / 10;
                    case LengthUnit.Q:
                        return value * 4;
                    case LengthUnit.In:
                        return value / 25.4;
                    case LengthUnit.Pc:
                        return value * PicasPerMm();
                    case LengthUnit.Pt:
                        return value * PointsPerMm();
                    case LengthUnit.Px:
                        return value * PixelsPerMm();
                }
                break;

            case LengthUnit.Q:
                switch (target)
                {
                    case LengthUnit.Cm:
                        return value / 40;
                    case LengthUnit.Mm:
                        return value / 4;
                    case LengthUnit.In:
                        return value / 101.6;
                    case LengthUnit.Pc:
                        return value * PicasPerQ();
                    case LengthUnit.Pt:
                        return value * PointsPerQ();
                    case LengthUnit.Px:
                        return value * PixelsPerQ();
                }
                break;

            case LengthUnit.In:
                switch (target)
                {
                    case LengthUnit.Pt:
                        // The resolution itself is the number of points per inch, so at 72 dpi 1
                        // in is 72 pt.
                        return value * GetDpi();
                    case LengthUnit.Cm:
                        return value * 2.54;
                    case LengthUnit.Q:
                        return value * 101.6;
                    case LengthUnit.Mm:
                        return value * 25.4;
                    case LengthUnit.Pc:
                        return value * PicasPerInch();
                    case LengthUnit.Px:
                        return value * PixelsPerInch();
                }
                break;

            case LengthUnit.Pc:
                switch (target)
                {
                    case LengthUnit.Pt:
                        // A fixed 12 points per pica, independent of the resolution.
                        return value * 12;
                    case LengthUnit.In:
                        return value / PicasPerInch();
                    case LengthUnit.Cm:
                        return value / PicasPerCm();
                    case LengthUnit.Mm:
                        return value / PicasPerMm();
                    case LengthUnit.Q:
                        return value / PicasPerQ();
                    case LengthUnit.Px:
                        // A fixed factor that is not scaled by the resolution.
                        return value * 16;
                }
                break;

            case LengthUnit.Pt:
                switch (target)
                {
                    case LengthUnit.Pc:
                        return value / 12;
                    case LengthUnit.In:
                        return value / GetDpi();
                    case LengthUnit.Px:
                        // A fixed ratio: 9 pt becomes 12 px.
                        return value / 0.75;
                    case LengthUnit.Cm:
                        return value / PointsPerCm();
                    case LengthUnit.Mm:
                        return value / PointsPerMm();
                    case LengthUnit.Q:
                        return value / PointsPerQ();
                }
                break;

            case LengthUnit.Px:
                switch (target)
                {
                    case LengthUnit.Pt:
                        return value * 0.75;
                    case LengthUnit.Cm:
                        return value / PixelsPerCm();
                    case LengthUnit.Mm:
                        return value / PixelsPerMm();
                    case LengthUnit.Q:
                        return value / PixelsPerQ();
                    case LengthUnit.In:
                        return value / PixelsPerInch();
                    case LengthUnit.Pc:
                        return value / 16;
                }
                break;
        }
        
        // Every pair of the seven absolute units returns above, so this throw is reached only for
        // a source or target outside them.
        throw new System.ApplicationException(StringTable.Lookup(-823320109));
    }

    /// <summary>
    /// Resolution cached by GetDpi; like every ratio field below, 0 means it has not been computed
    /// yet.
    /// </summary>
    private int dpi;

    private double pointsPerCm;

    private double pointsPerMm;

    private double pointsPerQ;

    private double picasPerInch;

    private double picasPerCm;

    private double picasPerMm;

    private double picasPerQ;

    private double pixelsPerInch;

    private double pixelsPerCm;

    private double pixelsPerMm;

    private double pixelsPerQ;
}
