/// <summary>
/// A series kind, also used as a margin setting whose default is Normal.
/// </summary>
internal enum Length
{
    Normal = 0,
    Bar,
    Column,
    Line,
    Pie,
    Scatter,
}
