/// <summary>
/// Builds error records whose kind and ordered arguments are held by ErrorBase; each factory fixes
/// the kind, and only the five-argument constructor records an offset.
/// </summary>
internal sealed class ErrorResult : ErrorBase
{
    int offset;
    /// <summary>
    /// A true flag gives kind 9, false gives 10; value is added before operand.
    /// </summary>
    internal ErrorResult(string message, bool flag, int value, int offset, Operand operand) : base(message, (InstructionKind)(flag?9:10))
    {
        AddArgument(value);
        AddArgument(operand);
        this.offset = offset;
    }
    internal ErrorResult()
    {
    }
    internal ErrorResult(string message, InstructionKind kind) : base(message, kind)
    {
    }
    /// <summary>
    /// The arguments are message, operand and first, in that order, while second goes to
    /// SetRangeEnd instead.
    /// </summary>
    internal static ErrorResult CreateDetailed(string message, Operand operand, long first, long second)
    {
        ErrorResult result = new ErrorResult(message, (InstructionKind)16);
        result.AddArgument(message);
        result.AddArgument(operand);
        result.AddArgument(first);
        result.SetRangeEnd(second);
        return result;
    }
    internal static ErrorResult CreateSimple(string message)
    {
        return new ErrorResult(message, (InstructionKind)8);
    }
    internal static ErrorResult CreateAlternate(string message)
    {
        return new ErrorResult(message, (InstructionKind)11);
    }
    /// <summary>
    /// Stays zero unless the five-argument constructor ran.
    /// </summary>
    public int GetOffset()
    {
        return offset;
    }
}
