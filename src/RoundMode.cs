/// <summary>
/// How the hinting engine rounds distances: to the pixel grid with the engine compensation
/// added, or plainly to the nearest whole value.
/// </summary>
internal enum RoundMode
{
    Off,
    ToGrid
}
