/// <summary>
/// What the statement last read by the font program interpreter does.
/// </summary>
internal enum HintKind
{
    Generic,
    Stem,
    Loop,
    Assignment
}
