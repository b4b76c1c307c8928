/// <summary>
/// How an image is sampled when scaled: the nearest pixel, or smoothed by the reader.
/// </summary>
internal enum bwp
{
    NearestNeighbor = 0,
    Smooth = 1,
}
