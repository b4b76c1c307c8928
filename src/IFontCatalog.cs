/// <summary>
/// Finds one NamedFormula by family and style names, or returns a list.
/// </summary>
internal interface IFontCatalog {
	NamedFormula FindFont(string familyName, string styleName);
	System.Collections.Generic.IList<NamedFormula> FindFont();
}
