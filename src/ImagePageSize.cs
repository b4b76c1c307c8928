/// <summary>
/// Page size choices for image output: A4 at 72, 300 or 600 dpi.
/// </summary>
internal enum ImagePageSize
{
    A4_72dpi,
    A4_300dpi,
    A4_600dpi
}
