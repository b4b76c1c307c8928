/// <summary>
/// What a document's stored state holds: nothing, or a byte array in the first element of its
/// payload.
/// </summary>
internal enum ObjectKind
{
    None = 0,
    ByteArray = 1,
}
