/// <summary>
/// The script slot a run names a font for.
/// </summary>
internal enum ScriptFontSlot
{
    LatinFont = 0,
    EastAsianFont = 1,
    SymbolFont = 2,
    ComplexScriptFont = 3,
}
