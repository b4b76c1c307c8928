// The font engine names a font's byte source ContentSource; it is the same abstraction the font
// lookup calls FontData (OpenStream/Exists), so the name is joined to it rather than declared twice.
global using ContentSource = FontData;
