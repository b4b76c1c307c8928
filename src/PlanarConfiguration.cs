/// <summary>
/// Values of the TIFF PlanarConfiguration tag (284): Chunky stores the samples of a pixel together.
/// </summary>
internal enum PlanarConfiguration
{
    Chunky = 1
}
