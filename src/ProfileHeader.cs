/// <summary>
/// The header fields of a colour profile that the transforms read.
/// </summary>
internal sealed class ProfileHeader
{
    private readonly ColorDataType dataColorSpace;

    public ProfileHeader(ColorDataType dataColorSpace)
    {
        this.dataColorSpace = dataColorSpace;
    }

    public ColorDataType DataColorSpace
    {
        get { return dataColorSpace; }
    }
}
