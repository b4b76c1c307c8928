/// <summary>
/// The tables a font keeps besides the ones its own kind reads; every font starts with an empty
/// set, and a builder gives a whole set.
/// </summary>
internal sealed class ExtraFontTables
{
}
