/// <summary>
/// Models a single instruction of a chosen kind, either through the factory methods or the
/// six-argument constructor. Every route passes a name and kind to the base class and attaches
/// operands or values through AddArgument. The label and index live in this class, but only the
/// six-argument constructor assigns the index, so factory-built instances report 0.
/// </summary>
internal sealed class Instruction : ErrorBase
{
    private int index;

    private string label;

    /// <summary>
    /// When isJump is true the kind is Jump, otherwise ConditionalJump, so this constructor never
    /// yields other kinds; value is added before operand.
    /// </summary>
    internal Instruction(string name, bool isJump, int value, int instructionIndex, Operand operand, string instructionLabel) : base(name, isJump ? InstructionKind.Jump : InstructionKind.ConditionalJump)
    {
        AddArgument(value);
        AddArgument(operand);
        this.index = instructionIndex;
        label = instructionLabel;
    }

    internal Instruction(string name, InstructionKind kind) : base(name, kind)
    {

    }

    /// <summary>
    /// Leaves label null, index 0, and the kind to whatever the base parameterless constructor
    /// sets.
    /// </summary>
    internal Instruction()
    {

    }

    /// <summary>
    /// CreateJump, CreateCall and CreateConditionalJump differ only in the kind passed; each makes
    /// one AddArgument call with the operand.
    /// </summary>
    internal static Instruction CreateJump(string name, Operand operand, string instructionLabel)
    {
        Instruction instruction = new Instruction(name, InstructionKind.Jump);
        instruction.AddArgument(operand);
        instruction.label = instructionLabel;
        return instruction;
    }

    internal static Instruction CreateCall(string name, Operand operand, string instructionLabel)
    {
        Instruction instruction = new Instruction(name, InstructionKind.Call);
        instruction.AddArgument(operand);
        instruction.label = instructionLabel;
        return instruction;
    }

    internal static Instruction CreateConditionalJump(string name, Operand operand, string instructionLabel)
    {
        Instruction instruction = new Instruction(name, InstructionKind.ConditionalJump);
        instruction.AddArgument(operand);
        instruction.label = instructionLabel;
        return instruction;
    }


    internal static Instruction CreateLabel(string name, string instructionLabel)
    {
        // Labels and returns add no arguments; the object initializer sets the label after
        // construction.
        return new Instruction(name, InstructionKind.Label) { label = instructionLabel };
    }

    internal static Instruction CreateReturn(string name, string instructionLabel)
    {
        return new Instruction(name, InstructionKind.Return) { label = instructionLabel };
    }


    /// <summary>
    /// Range keeps no label, so GetLabel returns null for it. The name also goes to AddArgument, besides
    /// passing to the base constructor.
    /// </summary>
    internal static Instruction CreateRange(string name, Operand operand, long start, long end)
    {
        Instruction instruction = new Instruction(name, InstructionKind.Range);
        instruction.AddArgument(name);
        instruction.AddArgument(operand);
        instruction.AddArgument(start);
        // The end goes through SetRangeEnd, unlike the start and the other values, which all go through
        // AddArgument.
        instruction.SetRangeEnd(end);
        return instruction;
    }

    /// <summary>
    /// Returns 0 for every instance not built by the six-argument constructor.
    /// </summary>
    public int GetIndex()
    {
        return index;
    }

    public string GetLabel()
    {
        return label;
    }
}
