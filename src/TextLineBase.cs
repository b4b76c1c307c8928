/// <summary>
/// One laid-out line of a text frame: it is aligned within the frame's width, placed by its offset,
/// and then turned into drawing content.
/// </summary>
internal interface TextLineBase
{
    /// <summary>
    /// Places the line's segments for the given justification.
    /// </summary>
    void Align(TextJustification justification);

    /// <summary>
    /// The segments' drawing content, moved to the line's offset.
    /// </summary>
    ContentNode BuildContent();

    /// <summary>
    /// The widths and the tallest ascent and deepest descent of the line's segments.
    /// </summary>
    Dimensions Bounds { get; }

    double OffsetX { get; set; }

    double OffsetY { get; set; }
}
