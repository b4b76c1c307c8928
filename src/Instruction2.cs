/// <summary>
/// Builds instructions through static factories, each giving the base constructor a name and one
/// InstructionKind, then adding that kind's arguments in a fixed order.
/// </summary>
internal sealed class Instruction2 : ErrorBase
{
	internal Instruction2()
	{
	}

	private Instruction2(string name, InstructionKind kind) : base(name, kind)
	{
	}

	internal static Instruction2 CreateIndexed(string name, int index)
	{
		Instruction2 instruction = new Instruction2(name, InstructionKind.Indexed);
		instruction.AddArgument(index);
		return instruction;
	}

	/// <summary>
	/// The index is added before the operand, the reverse of CreateWithRange, where the operand
	/// comes first.
	/// </summary>
	internal static Instruction2 CreateWithOperand(string name, Operand operand, int index)
	{
		Instruction2 instruction = new Instruction2(name, InstructionKind.WithOperand);
		instruction.AddArgument(index);
		instruction.AddArgument(operand);
		return instruction;
	}

	internal static Instruction2 CreateSimple(string name)
	{
		return  new Instruction2(name, InstructionKind.Simple);
	}

	internal static Instruction2 CreateWithRange(string name, Operand operand, long start, long end)
	{
		Instruction2 instruction = new Instruction2(name, InstructionKind.WithRange);
		instruction.AddArgument(operand);
		instruction.AddArgument(start);
		// The end value goes through SetRangeEnd, not AddArgument, so only operand and start
		// become arguments.
		instruction.SetRangeEnd(end);
		return instruction;
	}
	
	internal static Instruction2 CreateLabel(string name)
	{
		return new Instruction2(name, InstructionKind.Label);
	}
}
