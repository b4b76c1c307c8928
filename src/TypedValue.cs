internal sealed class TypedValue : ErrorBase
{
	// Initializes an instance of the TypedValue class
	internal TypedValue()
	{
	}

	/// <summary>
	/// The factories go through this constructor, so each named entry gets its kind set here.
	/// </summary>
	private TypedValue(string name, InstructionKind kind) : base(name, kind)
	{
	}

	// Creates an entry that carries an integer value and an operand.
	internal static TypedValue Create(string name, Operand operand, int value)
	{
		var result = new TypedValue(name, InstructionKind.WithOperand);
		// The value is added before the operand, reversing the parameter order.
		result.AddArgument(value);
		result.AddArgument(operand);

		return result;
	}

	// Creates an entry that holds only a name.
	internal static TypedValue Create(string name)
	{
		return new TypedValue(name, InstructionKind.Simple);
	}

	// Creates an entry of the alternate kind.
	internal static TypedValue CreateAlt(string name)
	{
		return new TypedValue(name, InstructionKind.Alternate);
	}
}
