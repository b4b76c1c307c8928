using System.Collections.Generic;

/// <summary>
/// The operand stack of a charstring processor.
/// </summary>
internal sealed class bhm
{
    private readonly List<double> values = new List<double>();

    public void Push(double value)
    {
        values.Add(value);
    }

    /// <summary>
    /// The operand pushed last, left on the stack.
    /// </summary>
    public double Top()
    {
        return values[values.Count - 1];
    }
}
