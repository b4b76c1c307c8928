using System.Drawing;

/// <summary>
/// Base of gradient fills: the colour stops, their interpolation, the mapping mode of the gradient
/// points and the viewbox.
/// </summary>
internal abstract class ShadingBase : WrappedBrush
{
    private ColorStop[] gradientStops = new ColorStop[0];
    private Aspose.Xps.XpsModel.XpsColorInterpolationMode interpolationMode;
    private BrushMappingMode mappingMode;
    private RectangleF viewbox = RectangleF.Empty;

    protected ShadingBase(BrushType type) : base(type)
    {
    }

    public ColorStop[] GetGradientStops()
    {
        return gradientStops;
    }

    public void SetGradientStops(ColorStop[] value)
    {
        gradientStops = value;
    }

    public Aspose.Xps.XpsModel.XpsColorInterpolationMode GetInterpolationMode()
    {
        return interpolationMode;
    }

    public void SetInterpolationMode(Aspose.Xps.XpsModel.XpsColorInterpolationMode value)
    {
        interpolationMode = value;
    }

    public BrushMappingMode GetMappingMode()
    {
        return mappingMode;
    }

    public void SetMappingMode(BrushMappingMode value)
    {
        mappingMode = value;
    }

    public RectangleF GetViewbox()
    {
        return viewbox;
    }

    public void SetViewbox(RectangleF value)
    {
        viewbox = value;
    }
}
