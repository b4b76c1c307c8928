using System.Collections.Generic;

/// <summary>
/// A segment that is still taking the glyph steps of the runs laid out one after another.
/// </summary>
internal abstract class ActiveSegment : SegmentNode
{
    protected readonly BuildContext context;
    private readonly List<GlyphBase> steps = new List<GlyphBase>();
    private double width;
    private double x;

    protected ActiveSegment(BuildContext context)
    {
        this.context = context;
    }

    public abstract OwnerKind GetKind();

    /// <summary>
    /// Adds a step at the end of the segment. Steps are measured glyphs.
    /// </summary>
    public void AddStep(LayoutStep step)
    {
        GlyphBase glyph = (GlyphBase)step;
        glyph.SetOffset(x + GetWidth());
        steps.Add(glyph);
        width = GetWidth();
    }

    public double GetWidth()
    {
        double total = 0d;
        foreach (GlyphBase step in steps)
        {
            total += step.Width();
        }
        return total;
    }

    public void SetWidth(double value)
    {
        width = value;
        PlaceSteps();
    }

    public double GetTotalWidth()
    {
        return width;
    }

    public void SetX(double value)
    {
        x = value;
        PlaceSteps();
    }

    public Dimensions GetDimensions()
    {
        Extents extents = new Extents(GetWidth(), 0d, 0d);
        foreach (GlyphBase step in steps)
        {
            extents.MergeMaxima(new Extents(0d, step.Height(), step.Depth()));
        }
        return extents;
    }

    public ContentNode GetContent()
    {
        AppearanceStream group = new AppearanceStream();
        foreach (GlyphBase step in steps)
        {
            group.AddChild(step.CreateTextBlock());
        }
        return group;
    }

    /// <summary>
    /// Spreads the steps from x over the given width, each widened in proportion to its advance.
    /// </summary>
    private void PlaceSteps()
    {
        double natural = GetWidth();
        double scale = natural > 0d ? width / natural : 1d;
        double position = x;
        foreach (GlyphBase step in steps)
        {
            step.SetOffset(position);
            position += step.Width() * scale;
        }
    }
}
