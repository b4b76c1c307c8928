/// <summary>
/// What a Type 1 font program declares: its names and descriptive entries, matrix and bounding
/// box, private settings and glyph programs, and the length of its clear-text part.
/// </summary>
internal sealed class FontProgramInfo
{
    private readonly FontDescriptionInfo description = new FontDescriptionInfo();
    private readonly PrivateSettings settings = new PrivateSettings();
    private readonly GlyphProgramTable tags = new GlyphProgramTable();
    private readonly DoubleArrayHolder transform = new DoubleArrayHolder();
    private readonly DoubleArrayHolder bounds = new DoubleArrayHolder();
    private readonly FontRemarks remarks = new FontRemarks();
    private int headerLength;
    private string name;
    private int identifier;
    private int kind;
    private int mode;
    private double width;

    /// <summary>
    /// Where the encrypted part of the program starts.
    /// </summary>
    public int GetHeaderLength()
    {
        return headerLength;
    }

    public void SetHeaderLength(int value)
    {
        headerLength = value;
    }

    public GlyphProgramTable GetTags()
    {
        return tags;
    }

    public PrivateSettings GetSettings()
    {
        return settings;
    }

    public FontDescriptionInfo GetDescription()
    {
        return description;
    }

    /// <summary>
    /// The PostScript name of the font.
    /// </summary>
    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public void SetIdentifier(int value)
    {
        identifier = value;
    }

    public void SetKind(int value)
    {
        kind = value;
    }

    /// <summary>
    /// The six numbers of the matrix from glyph space to text space.
    /// </summary>
    public DoubleArrayHolder GetTransform()
    {
        return transform;
    }

    public DoubleArrayHolder GetBounds()
    {
        return bounds;
    }

    public void SetMode(int value)
    {
        mode = value;
    }

    public FontRemarks GetRemarks()
    {
        return remarks;
    }

    public void SetWidth(double value)
    {
        width = value;
    }
}
