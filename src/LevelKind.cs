/// <summary>
/// Kind of a value: none, a fixed value, a percentage, a standard error, or a choice among
/// options.
/// </summary>
internal enum LevelKind
{
    None = 0,
    FixedValue,
    Percentage,
    StandardError,
    Choice,
}
