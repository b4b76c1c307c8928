/// <summary>
/// Base of the one-dimensional curves of a colour profile.
/// </summary>
internal abstract class CurveBase
{
}
