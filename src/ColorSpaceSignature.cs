/// <summary>
/// A four-character signature read from a colour profile; the names callers know are matched by
/// value.
/// </summary>
internal enum ColorSpaceSignature : uint
{
}
