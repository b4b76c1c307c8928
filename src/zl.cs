/// <summary>
/// The layout state a charstring processor keeps while it reads.
/// </summary>
internal sealed class zl
{
}
