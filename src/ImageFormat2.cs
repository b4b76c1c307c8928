/// <summary>
/// Image formats that ImageInspector recognizes from their bytes.
/// </summary>
internal enum ImageFormat2
{
    Unknown,
    Bmp,
    Emf,
    Jpeg,
    Png,
    Wmf,
    Pict,
    Gif,
    Tiff
}
