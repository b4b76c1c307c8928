/// <summary>
/// The kind of a graphics object that a metafile record creates and keeps in the object table.
/// </summary>
internal enum ObjectType
{
    Brush = 0,
    Palette = 1,
}
