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
    // Blend falloff, as in a GDI+ Blend: each factor is how far the colour has moved from one end
    // colour to the other at the matching position (0 to 1) along the gradient. Null when unset.
    private float[] blendFactors;
    private float[] blendPositions;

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

    public void SetBlendFactors(float[] value)
    {
        blendFactors = value;
    }

    public void SetBlendPositions(float[] value)
    {
        blendPositions = value;
    }

    public float[] GetBlendFactors()
    {
        return blendFactors;
    }

    public float[] GetBlendPositions()
    {
        return blendPositions;
    }
}
