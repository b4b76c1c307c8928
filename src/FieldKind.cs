/// <summary>
/// The kind of charstring token at a reader's position.
/// </summary>
internal enum FieldKind
{
    NoNumber,
    Operator,
    Operand,
    Integer,
    FixedPoint,
    Real
}
