/// <summary>
/// The styles a charstring processor keeps while it reads.
/// </summary>
internal sealed class awk
{
}
