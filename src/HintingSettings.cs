/// <summary>
/// The settings of the autohinter that builds monochrome glyph bitmaps, shared by every builder.
/// Lengths are in layer units.
/// </summary>
internal sealed class HintingSettings
{
    private static readonly HintingSettings instance = new HintingSettings();

    private readonly bool alignStems = true;
    private readonly bool renderOutlines = true;
    private readonly bool matchNeighbors = true;
    private readonly bool snapStemWidth = true;
    private readonly bool invertDirection = false;
    private readonly double lineStep = 1.0;
    private readonly double curveSegmentCount = 10.0;
    private readonly double stemOffset = 0.0;
    private readonly double tolerance = 0.5;

    private HintingSettings()
    {
    }

    public static HintingSettings GetInstance() { return instance; }

    /// <summary>Whether stems are moved to the pixel grid before drawing.</summary>
    public bool GetAlignStems() { return alignStems; }
    /// <summary>Whether the outlines are drawn into the bitmap.</summary>
    public bool GetRenderOutlines() { return renderOutlines; }
    /// <summary>Whether a point beside a stem moves with its partner on the other side.</summary>
    public bool GetMatchNeighbors() { return matchNeighbors; }
    /// <summary>Whether stem widths are rounded to whole pixels.</summary>
    public bool GetSnapStemWidth() { return snapStemWidth; }
    /// <summary>Whether the fill direction of contours is reversed.</summary>
    public bool GetInvertDirection() { return invertDirection; }
    /// <summary>The step between samples along a line; must be positive.</summary>
    public double GetLineStep() { return lineStep; }
    /// <summary>The number of straight pieces a curve is flattened into.</summary>
    public double GetCurveSegmentCount() { return curveSegmentCount; }
    /// <summary>The offset added to a stem edge moved to the grid.</summary>
    public double GetStemOffset() { return stemOffset; }
    /// <summary>How far apart two coordinates may be and still count as equal.</summary>
    public double GetTolerance() { return tolerance; }
}
