/*
 * Turns a space-separated program string into a score calculator. SplitOperands drops empty
 * tokens, and the first remaining token names the operation. Resolve matches that name by FNV hash
 * and then by exact string, and wraps the chosen calculator in TernaryFormula, UnaryOperation or
 * BearingProvider. Each wrapper gets the full operand array. A blank program or an unknown name
 * raises ArgumentOutOfRangeException.
 */
using System;

internal sealed class ProcessorFactory : IResolver
{
    public ProcessorFactory()
    {
    }

    public IScoreCalculator Resolve(string program)
    {
        string[] operands = SplitOperands(program);
        // operands[0] always exists because SplitOperands throws on an empty result; the array
        // passed to each constructor still has the name at index zero.
        string name = operands[0];
        // The hash only narrows the choice. When the hash matches but the string differs, the case
        // breaks out, so a hash collision ends at the throw rather than at a wrong calculator.
        switch (FnvHasher.ComputeFnvHash(name))
        {
            case 585001302u:
                if (!(name == StringTable.kup(-823299490)))
                {
                    break;
                }
                return new TernaryFormula(operands, new ProportionCalculator());
            case 1580017519u:
                if (!(name == StringTable.kup(-823299476)))
                {
                    break;
                }
                return new TernaryFormula(operands, new AngularProjector());
            case 1866532500u:
                if (!(name == StringTable.kup(-823299527)))
                {
                    break;
                }
                return new TernaryFormula(operands, new ClampProcessor());
            case 2112764879u:
                if (!(name == StringTable.kup(-823269564)))
                {
                    break;
                }
                return new UnaryOperation(operands, new AbsoluteValueScaler());
            case 2485516156u:
                if (!(name == StringTable.kup(-823322131)))
                {
                    break;
                }
                return new UnaryOperation(operands, new SquareRootFunction());
            case 2633446552u:
                if (!(name == StringTable.kup(-823299362)))
                {
                    break;
                }
                return new BearingProvider(operands, new TangentScaler());
            case 3381609815u:
                if (!(name == StringTable.kup(-823299571)))
                {
                    break;
                }
                return new BearingProvider(operands, new MinimumCalculator());
            case 3617776409u:
                if (!(name == StringTable.kup(-823299557)))
                {
                    break;
                }
                return new BearingProvider(operands, new MaximumCalculator());
            case 3751703171u:
                if (!(name == StringTable.kup(-823299577)))
                {
                    break;
                }
                return new TernaryFormula(operands, new VectorMagnitude());
            case 3761252941u:
                if (!(name == StringTable.kup(-823299548)))
                {
                    break;
                }
                return new BearingProvider(operands, new SineFunction());
            case 3915461582u:
                if (!(name == StringTable.kup(-823299462)))
                {
                    break;
                }
                return new BearingProvider(operands, new AngleCalculator());
            case 4093329023u:
                if (!(name == StringTable.kup(-823299533)))
                {
                    break;
                }
                return new TernaryFormula(operands, new AddSubtractCalculator());
            case 4220379804u:
                if (!(name == StringTable.kup(-823299487)))
                {
                    break;
                }
                return new BearingProvider(operands, new CosineFunction());
        }
        // The names are split across two switches; this one recomputes the same hash and is
        // reached by every name the first switch did not return on.
        switch (FnvHasher.ComputeFnvHash(name))
        {
            case 47970399u:
                if (!(name == StringTable.kup(-823299512)))
                {
                    break;
                }
                return new TernaryFormula(operands, new AddDivideCalculator());
            case 81525637u:
                if (!(name == StringTable.kup(-823299503)))
                {
                    break;
                }
                return new TernaryFormula(operands, new ConditionalSelector());
            case 368716636u:
                if (!(name == StringTable.kup(-823299517)))
                {
                    break;
                }
                return new TernaryFormula(operands, new AngularYProjector());
            case 709362235u:
                if (!(name == StringTable.kup(-823269690)))
                {
                    break;
                }
                return new UnaryOperation(operands, new IdentityScaler());
        }
        // Reached for any name that no case returned on; the formatted message includes that name.
        throw new ArgumentOutOfRangeException(StringTable.kup(-823299376), string.Format(StringTable.kup(-823299387), name));
    }

    private static string[] SplitOperands(string program)
    {
        // Splitting on single spaces leaves empty entries for repeated spaces; for example, "  a
        // b" gives five entries, three of them empty, before RemoveEmptyOperands filters them.
        string[] operands = RemoveEmptyOperands(program.Split(new char[]
		{
			' '
		}));
        // If HasText accepts none of the tokens, as with an all-space program, this throws instead
        // of letting Resolve index past the end.
        if (operands.Length == 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.kup(-823299353), string.Format(StringTable.kup(-823299432), program));
        }
        return operands;
    }

    /// <summary>
    /// Works in two passes: the first counts the tokens HasText accepts, to size the array exactly,
    /// and the second copies them in their original order.
    /// </summary>
    private static string[] RemoveEmptyOperands(string[] operands)
    {
        int length = 0;
        foreach (string text in operands)
        {
            if (ImageStreamHelper.HasText(text))
            {
                length++;
            }
        }
        string[] result = new string[length];
        int num = 0;
        foreach (string text2 in operands)
        {
            if (ImageStreamHelper.HasText(text2))
            {
                result[num++] = text2;
            }
        }
        return result;
    }
}
