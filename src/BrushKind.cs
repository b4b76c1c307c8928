/// <summary>
/// The style of a metafile brush, numbered as the brush records store it, plus Image for a brush
/// made from an embedded bitmap.
/// </summary>
internal enum BrushKind
{
    Solid = 0,
    Null = 1,
    Hatched = 2,
    Pattern = 3,
    Indexed = 4,
    DibPattern = 5,
    DibPatternPt = 6,
    Pattern8x8 = 7,
    DibPattern8x8 = 8,
    MonoPattern = 9,

    /// <summary>
    /// Not a stored style: set by the records that carry the bitmap of a pattern brush.
    /// </summary>
    Image = 10,
}
