/// <summary>
/// The connection-space encoding of XYZ values as fractions of the 16-bit range, where 1.0 is
/// stored as 0x8000 out of 0xFFFF: Encode(1) is about 0.50001 and Decode reverses it.
/// </summary>
internal static class XyzEncoding
{
    private const float Scale = 32768f / 65535f;

    public static float Encode(float value)
    {
        return value * Scale;
    }

    public static float Decode(float value)
    {
        return value / Scale;
    }
}
