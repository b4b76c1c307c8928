/// <summary>
/// Predictor of a Flate filter, numbered as the filter's Predictor parameter: 1 no prediction,
/// 2 TIFF predictor, 10 to 15 the PNG row filters (15 picks the best filter for each row).
/// </summary>
internal enum CompressionFormat
{
    Unknown = 0,
    None = 1,
    NoPrediction = 1,
    JpegRjpg = 2,
    Png = 10,
    PngNone = 10,
    PngSub = 11,
    PngUp = 12,
    PngAverage = 13,
    PngPaeth = 14,
    PngOptimum = 15,
}
