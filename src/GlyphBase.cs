/// <summary>
/// Abstract layout item for one glyph element whose extents come from font metrics. The constructor
/// assigns owner before InitializeGlyph, because LoadMetrics reaches the font through it. It then
/// calls the subclass Initialize, so Initialize runs before any derived constructor body. Metrics
/// come from the context's handler, and line spacing (kept as leftBearing), ascent and descent are
/// converted from points to rounded EMU. If no metrics are found, all three stay 0. Height is the
/// ascent, Depth the descent and GetAdvance their sum. Width returns baseValue, which this class
/// never sets. CreateTextBlock packs width by height, the offset as x, the converted spacing and
/// two resolved styles into a TextBlock2.
/// </summary>
internal abstract class GlyphBase : LayoutStep, Dimensions
{
    protected FontInfo metrics;
    protected string glyphName;
    protected double baseValue;
    private double ascent;
    private double descent;
    private double leftBearing;
    private TextRun owner;
    private StepKind kind;
    private double offset;

    BuildContext context;

    //'''''''''''''''''''''''''''''''''''''''''''''''''''''
	// Abstract operations
	//'''''''''''''''''''''''''''''''''''''''''''''''''''''
	protected abstract string GetDisplayName();
	protected abstract void Initialize();
	#region Construction
    protected GlyphBase(BuildContext aFont, TextRun owner, GlyphStyle mcGlyph)
	{
        context = aFont;
        this.owner = owner;
        glyphName = mcGlyph.GetName();
        kind = mcGlyph.GetKind();
		InitializeGlyph();
	}

	#endregion
	public override string ToString() 
	{
		return GetDisplayName();
	}
    public TextBlock2 CreateTextBlock()
    {
        double angle;
        Color2 sStyle, eStyle;
        System.Drawing.SizeF size = new System.Drawing.SizeF((float)Width(), (float)Height());
        angle = UnitConverter.PointsToRoundedEmu(GetFont().GetSpacing().GetPoints());
        System.Drawing.PointF p = new System.Drawing.PointF((float)GetOffset(), (float)0.0);
        IRunColorResolver resources = context.GetOptions();
        sStyle = resources.ResolveStyle(GetFont());
        eStyle = resources.ResolveParentStyle(GetFont());

        return new TextBlock2(metrics, sStyle, eStyle, p, GetDisplayName(), size, (float)angle);
        
    }

	private void InitializeGlyph()
	{
		LoadMetrics();
		Initialize();
	}
	
	private void LoadMetrics()
	{
        metrics = context.GetHandler().mjr(GetFont());
		if (metrics == null)
			return;

        leftBearing = UnitConverter.PointsToRoundedEmu(metrics.GetLineSpacing());
        ascent = UnitConverter.PointsToRoundedEmu(metrics.GetAscent());
		descent = UnitConverter.PointsToRoundedEmu(metrics.GetDescent());
	}
	#region Properties
	public StepKind GetKind()
	{
		return kind;
	}
	
	public double Width()
	{
		return baseValue;
	}

	public TextRun GetOwner()
	{
		return owner;
	}

	public void SetOwner(TextRun value)
	{
		owner = value;
	}

	public double GetOffset()
	{
		return offset;
	}
	
	public void SetOffset(double value)
	{
		offset = value;
	}

	public double GetLeftBearing()
	{
		return leftBearing;
	}

	public double Height()
	{
		return ascent;
	}

	public double Depth()
	{
		return descent;
	}

	public double GetAdvance()
	{
		return ascent + descent;
	}

	/// <summary>
	/// Requires the owner to be a FormattedTextRun, or the cast throws.
	/// </summary>
	protected RunProperties GetFont()
	{
		return ((FormattedTextRun)owner).GetProperties();
	}
	#endregion
	
}
