/// <summary>
/// Kind of a fill source. Solid is 0: callers test GetFont() == 0 for a plain colour.
/// </summary>
internal enum BrushType
{
    Solid = 0,
    LinearGradient = 1,
    PathGradient = 2,
    Texture = 3,
    Hatch = 4
}
