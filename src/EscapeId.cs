/// <summary>
/// How the colour table of a device-independent bitmap is read, numbered as in metafile bitmap
/// records: as literal RGB colours, as 16-bit indexes into the current palette, or with no colour
/// table at all (the pixels are palette indexes).
/// </summary>
internal enum EscapeId
{
    RgbColors = 0,
    PaletteColors = 1,
    PaletteIndices = 2,
}
