/// <summary>
/// Passes its operand through, so a number or a named value can stand as a formula of its own.
/// </summary>
internal sealed class IdentityScaler : IScaler
{
    public double Scale(double value)
    {
        return value;
    }
}
