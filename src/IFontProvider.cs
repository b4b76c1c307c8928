/// <summary>
/// Maps font names and returns font bytes or a FontInfo for name, size and style.
/// </summary>
internal interface IFontProvider {
	string MapName(string name);
	byte[] LoadData(string name);
	[TableLoad(true)]
	byte[] GetFontBytes(string name);
	FontInfo FindFont(string name, float size, System.Drawing.FontStyle style);
}
