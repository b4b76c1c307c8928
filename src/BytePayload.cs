internal sealed class BytePayload
{
    /// <summary>
    /// The array is exposed as a public field and is not copied.
    /// </summary>
    public byte[] Bytes;
}
