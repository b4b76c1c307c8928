/// <summary>
/// A piece of a line made of layout steps of one kind: it is measured, given its place and width
/// on the line, and then drawn.
/// </summary>
internal interface SegmentNode
{
    OwnerKind GetKind();

    /// <summary>
    /// The natural width: the advances of the steps added up.
    /// </summary>
    double GetWidth();

    /// <summary>
    /// The width the segment takes on its line.
    /// </summary>
    void SetWidth(double width);

    /// <summary>
    /// The width given by SetWidth, which the line advances by.
    /// </summary>
    double GetTotalWidth();

    /// <summary>
    /// Places the segment at x on its line.
    /// </summary>
    void SetX(double x);

    /// <summary>
    /// The natural width with the tallest ascent and the deepest descent of the steps.
    /// </summary>
    Dimensions GetDimensions();

    /// <summary>
    /// The text blocks that draw the steps where they were placed.
    /// </summary>
    ContentNode GetContent();
}
