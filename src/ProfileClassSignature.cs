/// <summary>
/// The device class of a colour profile, as its four-character signature; callers match values.
/// </summary>
internal enum ProfileClassSignature : uint
{
}
