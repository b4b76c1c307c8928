/// <summary>
/// How an image is sampled when scaled: the nearest pixel, or smoothed by the reader.
/// </summary>
internal enum ImageInterpolation
{
    NearestNeighbor = 0,
    Smooth = 1,
}
