/// <summary>
/// What a segment of a line holds: text, which keeps its width, or spaces, which stretch when a
/// line is justified and are trimmed from the ends of a line.
/// </summary>
internal enum OwnerKind
{
    Text = 0,
    Space = 1,
}
