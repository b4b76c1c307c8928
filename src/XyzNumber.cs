/// <summary>
/// A CIE XYZ triple.
/// </summary>
internal struct XyzNumber
{
    public readonly float X;
    public readonly float Y;
    public readonly float Z;

    public XyzNumber(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }
}
