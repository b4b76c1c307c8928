using System.Collections.Generic;

/// <summary>
/// The graphics state of the hinting engine, with its stack and storage area. It starts with the
/// TrueType defaults: both vectors on the x axis, loop 1, minimum distance one pixel, control
/// value cut-in 17/16 pixel, rounding to the grid and auto flip on. The state the font program
/// leaves is kept for the glyph programs that run after it.
/// </summary>
internal sealed class ExecutionState
{
    public readonly OperandStack Stack = new OperandStack();
    public readonly StorageArea Storage = new StorageArea();
    public readonly HintVector FreedomVector = new HintVector(1d, 0d);
    public readonly HintVector ProjectionVector = new HintVector(1d, 0d);
    public readonly HintVector DualProjectionVector = new HintVector(1d, 0d);
    public MergeStrategy Projector = new XAxisVector();
    public MergeStrategy Mover = new XAxisVector();
    public GlyphZone ZonePointer0;
    public GlyphZone ZonePointer1;
    public GlyphZone ZonePointer2;
    public int ReferencePoint0;
    public int ReferencePoint1;
    public int ReferencePoint2;
    public int Loop = 1;
    public double MinimumDistance = 1d;
    public double ControlValueCutIn = 17d / 16d;
    public double SingleWidthCutIn;
    public double SingleWidthValue;
    public bool AutoFlip = true;
    public RoundMode RoundState = RoundMode.ToGrid;
    public bool ScanControl;
    public int ScanType;
    /// <summary>
    /// The distance added when rounding, per distance type (grey, black, white, the fourth kind).
    /// </summary>
    public readonly double[] EngineCompensation = new double[4];

    /// <summary>
    /// Points all three zone pointers at the outline of the glyph, so its program moves that
    /// outline's points.
    /// </summary>
    public void Apply(LayerItem glyph)
    {
        GlyphZone zone = new GlyphZone((AccumulatorBuffer)glyph.GetSource());
        ZonePointer0 = zone;
        ZonePointer1 = zone;
        ZonePointer2 = zone;
    }

    /// <summary>
    /// The storage area; a location never written reads as 0.
    /// </summary>
    internal sealed class StorageArea
    {
        private readonly Dictionary<int, int> values = new Dictionary<int, int>();

        public int this[int location]
        {
            get
            {
                int value;
                values.TryGetValue(location, out value);
                return value;
            }
            set
            {
                values[location] = value;
            }
        }
    }
}
