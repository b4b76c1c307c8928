/// <summary>
/// Names a glyph to measure and the kind of step it makes.
/// </summary>
internal sealed class GlyphStyle
{
    private readonly string name;
    private readonly StepKind kind;

    public GlyphStyle(string name, StepKind kind)
    {
        this.name = name;
        this.kind = kind;
    }

    /// <summary>
    /// The glyph's name.
    /// </summary>
    public string GetName()
    {
        return name;
    }

    public StepKind GetKind()
    {
        return kind;
    }
}
