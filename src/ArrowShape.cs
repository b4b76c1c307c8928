/// <summary>
/// The shape kept for each end of a decorated line. The decoration only stores and copies it; no
/// kind is named anywhere in the code yet.
/// </summary>
internal enum ArrowShape
{
}
