using System;

/// <summary>
/// Reads three operands from a datum (each a number or a named value) and combines them through
/// the supplied three-operand function.
/// </summary>
internal sealed class TernaryFormula : IScoreCalculator
{
    private readonly string first;
    private readonly string second;
    private readonly string third;
    private readonly IInterpolator function;

    public TernaryFormula(string[] operands, IInterpolator function)
    {
        // Index 0 is the operator name; the operands follow at 1, 2 and 3.
        if (operands.Length < 4)
        {
            throw new ArgumentOutOfRangeException(nameof(operands));
        }
        this.first = operands[1];
        this.second = operands[2];
        this.third = operands[3];
        this.function = function;
    }

    public double Score(IMeasurer datum)
    {
        double a = NumericParser.ReadNumber(first, datum);
        double b = NumericParser.ReadNumber(second, datum);
        double c = NumericParser.ReadNumber(third, datum);
        return function.Interpolate(a, b, c);
    }
}
