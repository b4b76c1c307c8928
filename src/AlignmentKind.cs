/// <summary>
/// Marker styles, then the alignment values a page style accepts (Nearest to Antialias, and
/// HighQuality), then Justify.
/// </summary>
internal enum AlignmentKind
{
    None = 0,
    Square,
    Circle,
    Cross,
    Star5,
    Diamond,
    Nearest,
    Antialias,
    HighQuality,
    Justify,
}
