/// <summary>
/// The side of a rectangular border; the value is the side's slot in the border's edge array.
/// </summary>
internal enum BorderSide
{
    Left = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
}
