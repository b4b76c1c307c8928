/// <summary>
/// Position of a label relative to its item.
/// </summary>
internal enum FontFamilyClass
{
    None = 0,
    Left,
    Right,
    Top,
    Bottom,
    Inside,
    Inside_End,
}
