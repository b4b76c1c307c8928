/// <summary>
/// Style traits a font reports, read from its name. Flags combine; a font with none of the others
/// is Regular.
/// </summary>
[System.Flags]
internal enum FontStyleFlags
{
    Regular = 1,
    Bold = 2,
    Serif = 4
}
