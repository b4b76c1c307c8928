/// <summary>
/// Operand passed to an instruction entry, which keeps it among its arguments.
/// </summary>
internal sealed class Operand
{
}
