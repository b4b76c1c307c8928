using System.Collections.Generic;

/// <summary>
/// The value stack of the hinting engine. Taking a value the stack does not hold stops the
/// program with a HintingException.
/// </summary>
internal sealed class OperandStack
{
    private readonly List<double> values = new List<double>();

    public void Push(double value)
    {
        values.Add(value);
    }

    public double Pop()
    {
        if (values.Count == 0)
        {
            throw new HintingException();
        }
        double value = values[values.Count - 1];
        values.RemoveAt(values.Count - 1);
        return value;
    }

    /// <summary>
    /// The value the given number of places below the top (0 is the top), left on the stack.
    /// </summary>
    public double Peek(int depth)
    {
        if (depth < 0 || depth >= values.Count)
        {
            throw new HintingException();
        }
        return values[values.Count - 1 - depth];
    }
}
