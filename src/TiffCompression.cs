/// <summary>
/// Values of the TIFF Compression tag (259).
/// </summary>
internal enum TiffCompression
{
    None = 1,
    CcittHuffman = 2,
    CcittGroup3 = 3,
    CcittGroup4 = 4,
    Lzw = 5,
    OldJpeg = 6,
    PackBits = 32773
}
