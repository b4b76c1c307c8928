/// <summary>
/// Values of the TIFF PhotometricInterpretation tag (262); Undefined stands for a missing tag.
/// </summary>
internal enum PhotometricInterpretation
{
    Undefined = -1,
    WhiteIsZero = 0,
    BlackIsZero = 1,
    Rgb = 2,
    Palette = 3,
    Cmyk = 5
}
