using System.Collections.Generic;

/// <summary>
/// The operand stack of a charstring processor.
/// </summary>
internal sealed class CharStringOperandStack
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

    /// <summary>
    /// Removes the operand pushed last and returns it.
    /// </summary>
    public double Pop()
    {
        double value = values[values.Count - 1];
        values.RemoveAt(values.Count - 1);
        return value;
    }

    /// <summary>
    /// The number of operands on the stack.
    /// </summary>
    public int Count()
    {
        return values.Count;
    }

    /// <summary>
    /// The operand at the position counted from the bottom of the stack.
    /// </summary>
    public double this[int index]
    {
        get { return values[index]; }
        set { values[index] = value; }
    }

    public void Clear()
    {
        values.Clear();
    }
}
