/// <summary>
/// Values of the TIFF InkSet tag (332).
/// </summary>
internal enum InkSet
{
    Cmyk = 1
}
