using System.Collections.Generic;

/// <summary>
/// The functions a font program defines, by number. A later definition of a number replaces the
/// earlier one.
/// </summary>
internal sealed class FunctionTable
{
    private readonly Dictionary<int, InstructionStream> functions = new Dictionary<int, InstructionStream>();

    public void Add(int number, InstructionStream function)
    {
        functions[number] = function;
    }

    /// <summary>
    /// The function with the number, or null when none is defined.
    /// </summary>
    public InstructionStream this[int number]
    {
        get
        {
            InstructionStream function;
            functions.TryGetValue(number, out function);
            return function;
        }
    }
}
