/// <summary>
/// Values of the TIFF ResolutionUnit tag (296).
/// </summary>
internal enum ResolutionUnit
{
    None = 1,
    Inch = 2,
    Centimeter = 3
}
