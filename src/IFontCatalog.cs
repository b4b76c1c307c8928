internal interface IFontCatalog {
	azz FindFont(string familyName, string styleName);
	System.Collections.Generic.IList<azz> FindFont();
}
