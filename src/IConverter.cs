/// <summary>
/// Converts what a FontLoader supplies into a FontFile4.
/// </summary>
internal interface IConverter {
	FontFile4 Convert(FontLoader loader);
}
