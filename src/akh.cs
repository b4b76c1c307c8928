/// <summary>
/// The fonts a charstring processor keeps while it reads.
/// </summary>
internal sealed class akh
{
}
