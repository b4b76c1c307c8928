/// <summary>
/// The header fields of a colour profile that the transforms read.
/// </summary>
internal sealed class ProfileHeader
{
    private readonly ColorDataType dataColorSpace;
    private readonly ColorDataType connectionSpace;

    public ProfileHeader(ColorDataType dataColorSpace, ColorDataType connectionSpace)
    {
        this.dataColorSpace = dataColorSpace;
        this.connectionSpace = connectionSpace;
    }

    public ColorDataType DataColorSpace
    {
        get { return dataColorSpace; }
    }

    /// <summary>
    /// The space the profile connects through: XYZ or Lab.
    /// </summary>
    public ColorDataType ConnectionSpace
    {
        get { return connectionSpace; }
    }
}
