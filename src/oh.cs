/// <summary>
/// The images a charstring processor keeps while it reads.
/// </summary>
internal sealed class oh
{
}
