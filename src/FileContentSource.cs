// A content source read from a file path: the same type the font lookup calls StringFontSource.
global using FileContentSource = StringFontSource;
