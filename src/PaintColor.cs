/// <summary>
/// A colour space selected for stroking or filling: DeviceRGB for plain colours, Pattern for
/// brushes drawn as patterns.
/// </summary>
internal sealed class PaintColor
{
    private static readonly PaintColor DeviceRgb = new PaintColor("/DeviceRGB");
    private static readonly PaintColor PatternSpace = new PaintColor("/Pattern");

    private readonly string name;

    private PaintColor(string name)
    {
        this.name = name;
    }

    internal string GetName()
    {
        return name;
    }

    /// <summary>
    /// The colour space of plain colours.
    /// </summary>
    internal static PaintColor GetDefault()
    {
        return DeviceRgb;
    }

    /// <summary>
    /// The colour space of pattern brushes.
    /// </summary>
    internal static PaintColor GetPattern()
    {
        return PatternSpace;
    }
}
