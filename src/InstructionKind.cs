/// <summary>
/// Kind of an instruction entry. Simple, Jump, ConditionalJump, Alternate and Range have the
/// numbers that ErrorResult casts to.
/// </summary>
internal enum InstructionKind
{
    Simple = 8,
    Jump = 9,
    ConditionalJump = 10,
    Alternate = 11,
    Indexed = 12,
    WithOperand = 13,
    Call = 14,
    Label = 15,
    Range = 16,
    WithRange = Range,
    Return = 17,
}
