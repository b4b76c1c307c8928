/// <summary>
/// Something that yields the font files it can find: a folder, or a font collection file.
/// </summary>
internal interface FontLoader
{
    FontFile4[] LoadFontFiles();
}
