/// <summary>
/// The hatch of a metafile brush, numbered as the brush records store it. The numbers are those of
/// the matching System.Drawing.Drawing2D.HatchStyle members, so a cast converts one to the other.
/// </summary>
internal enum HatchStyleCode
{
    Horizontal = 0,
    Vertical = 1,
    ForwardDiagonal = 2,
    BackwardDiagonal = 3,
    Cross = 4,
    DiagonalCross = 5,
}
