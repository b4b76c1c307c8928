using System;

/// <summary>
/// Reads one operand from a datum (a number or a named value) and maps it through the supplied
/// one-operand function.
/// </summary>
internal sealed class UnaryOperation : IScoreCalculator
{
    private readonly string operand;
    private readonly IScaler function;

    public UnaryOperation(string[] operands, IScaler function)
    {
        // Index 0 is the operator name; the operand follows at 1.
        if (operands.Length < 2)
        {
            throw new ArgumentOutOfRangeException(nameof(operands));
        }
        this.operand = operands[1];
        this.function = function;
    }

    public double Score(IMeasurer datum)
    {
        return function.Scale(NumericParser.ReadNumber(operand, datum));
    }
}
