/// <summary>
/// One entry of a metafile palette, read as a little-endian 32-bit value: red in the low byte,
/// then green and blue, and the entry's flags in the high byte.
/// </summary>
internal sealed class PaletteEntry
{
    private readonly int value;

    public PaletteEntry(int value)
    {
        this.value = value;
    }

    /// <summary>
    /// The opaque colour of the entry.
    /// </summary>
    public Color2 GetColor()
    {
        return new Color2(value & 255, value >> 8 & 255, value >> 16 & 255);
    }

    /// <summary>
    /// The entry's flags byte (reserved, explicit or no-collapse use of the entry).
    /// </summary>
    public int GetFlags()
    {
        return value >> 24 & 255;
    }
}
