/// <summary>
/// Turns a StrokeStyle, a brush or an image into drawing commands on a ContentStreamBuilder. It
/// uses the state writer from DocumentContext3 and registers patterns and images in ResourceStore.
/// WriteStrokeStyle sets the stroke paint through WriteBrushFill, then the width, cap, join and
/// miter limit. For a non-solid style it also writes a dash array, which GetDashPattern copies from
/// a static or custom pattern and ScaleDashPattern adjusts. WriteImage wraps its drawing in a save
/// and a restore of the graphics state.
/// </summary>
internal sealed class PathStrokeWriter
{
    private readonly DocumentContext3 context;
    private readonly ContentStreamBuilder builder;
    private readonly ResourceStore resources;

    #region Constructors and Destructors
    internal PathStrokeWriter(DocumentContext3 a, ResourceStore b, ContentStreamBuilder c)
    {
        context = a;
        resources = b;
        builder = c;
    }
    #endregion

    #region Static Fields
    private static readonly float[] SolidPattern = new float[0];

    private static readonly float[] DashPattern = new float[]
        {3f, 1f};

    private static readonly float[] DotPattern = new float[]
        {1f, 1f};

    private static readonly float[] DashDotPattern = new float[]
        {3f, 1f, 1f, 1f};

    private static readonly float[] DashDotDotPattern = new float[]
        {3f, 1f, 1f, 1f, 1f, 1f};
    #endregion

    #region Methods
    internal void WriteStrokeStyle(StrokeStyle a)
    {
        // true is the flag value WriteStrokeStyle passes. WriteBrushFill and the state writer
        // choose their output form from it.
        this.WriteBrushFill(a.GetBrush(), true);
        context.GetStateWriter().SetLineWidth(a.GetWidth(), builder);
        // num1 also decides below whether the dash cap may replace the line cap and whether the
        // dash lengths are adjusted for caps.
        int num1 = GetLineCapCode(a);
        context.GetStateWriter().SetLineCapStyle(num1, builder);
        int val = GetLineJoinCode(a);
        context.GetStateWriter().SetLineJoinStyle(val, builder);
        if (a.GetLineJoin() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
            context.GetStateWriter().SetMiterLimit(a.GetMiterLimit(), builder);
        if (a.GetDashStyle() != System.Drawing.Drawing2D.DashStyle.Solid)
        {
            int val1 = 0;
            // With a flat line cap (code 0), the dash cap takes over: a round dash cap sets the
            // cap to 1, and any other dash cap keeps it at 0. A square or round line cap is left
            // as it is.
            if (num1 == 0)
            {
                val1 = GetDashCapCode(a);
                context.GetStateWriter().SetLineCapStyle(val1, builder);
            }
            // When the caps are round or square, dashes are shortened and gaps lengthened to make
            // room for the cap extending past each dash end. The offset, like the dashes, is in
            // line widths.
            WriteDashPattern(GetDashPattern(a, num1 != 0 || val1 != 0), a.GetDashOffset() * System.Math.Max(a.GetWidth(), 1f), builder);
        }
    }

    /// <summary>
    /// Writes the scaled array, then a StringTable string, then the offset formatted by
    /// NumberFormatter, then a closing StringTable string.
    /// </summary>
    private static void WriteDashPattern(float[] afValues, float num, ContentStreamBuilder page)
    {
        page.WriteArray(afValues);
        page.Write(StringTable.Lookup(-823263954));
        page.Write(NumberFormatter.FormatNumber(num));
        page.Write(StringTable.Lookup(-823310405));
    }

    /// <summary>
    /// Solid brushes become a plain color. Any other brush is registered as a pattern in
    /// ResourceStore, the paint is switched to the pattern color, and the pattern's resource name
    /// is written with one of two StringTable strings chosen by flag. A source reporting Solid must
    /// be a BrushSource, or the cast throws InvalidCastException.
    /// </summary>
    internal void WriteBrushFill(FontSource2 source, bool flag)
    {
        if (source.GetFont() == BrushType.Solid)
        {
            WriteSolidFill((BrushSource)source, flag);
            return;
        }
        RasterBrushPattern patternBrush = this.resources.CreateBrushPattern(source);
        this.context.GetStateWriter().SetPaintColor(PaintColor.GetPattern(), flag, this.builder);
        this.builder.WriteLineFormat(StringTable.Lookup(-823310568), patternBrush.GetResourceName(), flag ? StringTable.Lookup(-823310425) : StringTable.Lookup(-823310419));
    }

    private void WriteSolidFill(BrushSource brush, bool flag)
    {
        Color2 color = brush.GetColor();
        // When context.IsEnabled() and qvf() of the color is below 255, the color is replaced by
        // Color2.CompositeOver of it and a color made of four 255 bytes. Otherwise it is written
        // as given.
        if (this.context.IsEnabled() && brush.GetColor().qvf() < byte.MaxValue)
        {
            color = Color2.CompositeOver(color, new Color2(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue));
        }
        this.context.GetStateWriter().SetColorWithAlpha(color, flag, this.builder);
    }

    internal void WriteImage(byte[] imageData, ImageData imageFormat, System.Drawing.RectangleF baseRect, ImageInterpolation interpolationMode, bool flag)
    {
        this.context.GetStateWriter().SaveState(this.builder);
        AffineMatrix2 valMatrix;
        // flag flips the image vertically. With a rect at X 10, Y 20, width 100, height 50, the
        // matrix arguments are 100, 0, 0, -50, 10, 70 instead of 100, 0, 0, 50, 10, 20.
        if (flag)
            valMatrix = new AffineMatrix2(baseRect.Width, 0f, 0f, -baseRect.Height, baseRect.X, baseRect.Y + baseRect.Height);
        else
            valMatrix = new AffineMatrix2(baseRect.Width, 0f, 0f, baseRect.Height, baseRect.X, baseRect.Y);
        this.context.GetStateWriter().ApplyTransform(valMatrix, this.builder);
        NamedPdfImage imageBrush = this.resources.AddImage(imageData, imageFormat, interpolationMode);
        this.builder.WriteLineFormat(StringTable.Lookup(-823311271), imageBrush.GetResourceName());
        // Restoring the saved state keeps the image transform from affecting later drawing on
        // builder.
        this.context.GetStateWriter().RestoreState(this.builder);
    }

    /// <summary>
    /// The start cap wins: a Square start gives 2 and a Round start gives 1. Only some other start
    /// cap lets the end cap decide; for example, a Flat start with a Round end gives 1.
    /// </summary>
    private static int GetLineCapCode(StrokeStyle a)
    {
        switch (a.GetStartCap())
        {
            case System.Drawing.Drawing2D.LineCap.Square:
                return 2;
            case System.Drawing.Drawing2D.LineCap.Round:
                return 1;
            default:
                switch (a.GetEndCap())
                {
                    case System.Drawing.Drawing2D.LineCap.Square:
                        return 2;
                    case System.Drawing.Drawing2D.LineCap.Round:
                        return 1;
                    default:
                        return 0;
                }
        }
    }

    /// <summary>
    /// Bevel gives 2, Round gives 1, and Miter, MiterClipped and any other join give 0.
    /// </summary>
    private static int GetLineJoinCode(StrokeStyle a)
    {
        switch (a.GetLineJoin())
        {
            case System.Drawing.Drawing2D.LineJoin.Bevel:
                return 2;
            case System.Drawing.Drawing2D.LineJoin.Round:
                return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Only DashCap.Round gives 1; Flat and Triangle give 0.
    /// </summary>
    private static int GetDashCapCode(StrokeStyle a)
    {
        System.Drawing.Drawing2D.DashCap dashCap = a.GetDashCap();
        if (dashCap == System.Drawing.Drawing2D.DashCap.Round)
            return 1;
        return 0;
    }

    /// <summary>
    /// Solid yields the empty array, Custom yields the stroke's own pattern, and any other style
    /// throws InvalidOperationException. Working on a copy keeps ScaleDashPattern from changing the
    /// shared static arrays or the stroke's custom array. For example, DashDot at width 3 without
    /// caps gives 9, 3, 3, 3.
    /// </summary>
    private static float[] GetDashPattern(StrokeStyle a, bool flag)
    {
        float[] afValues;
        switch (a.GetDashStyle())
        {
            case System.Drawing.Drawing2D.DashStyle.Solid:
                afValues = SolidPattern;
                break;

            case System.Drawing.Drawing2D.DashStyle.Dash:
                afValues = DashPattern;
                break;

            case System.Drawing.Drawing2D.DashStyle.Dot:
                afValues = DotPattern;
                break;

            case System.Drawing.Drawing2D.DashStyle.DashDot:
                afValues = DashDotPattern;
                break;

            case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                afValues = DashDotDotPattern;
                break;

            case System.Drawing.Drawing2D.DashStyle.Custom:
                afValues = a.GetDashPattern();
                break;

            default:
                throw new System.InvalidOperationException(StringTable.Lookup(-823316668));
        }

        float[] numArray = (float[])afValues.Clone();
        ScaleDashPattern(a, numArray, flag);
        return numArray;
    }

    /// <summary>
    /// Even entries (dashes) shrink by one, never below 0, and odd entries (gaps) grow by one when c
    /// is set, as the caps lengthen each dash; then all are scaled by the line width, never less
    /// than 1. E.g. dash 3, gap 1 at width 2 with caps gives 4 and 4.
    /// </summary>
    private static void ScaleDashPattern(StrokeStyle a, float[] b, bool c)
    {
        float num1 = System.Math.Max(a.GetWidth(), 1f);
        for (int index = 0; index < b.Length; ++index)
        {
            if (ImageStreamHelper.IsOdd((long)index))
            {
                float num2 = b[index];
                if (c)
                    ++num2;
                b[index] = num2 * num1;
            }
            else
            {
                float num2 = b[index];
                if (c)
                    --num2;
                // A dash shorter than the caps becomes a dot, not a negative length.
                b[index] = System.Math.Max(num2, 0f) * num1;
            }
        }
    }
    #endregion
}
