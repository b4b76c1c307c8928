using System.IO;

/// <summary>
/// Reads the little-endian records of a metafile, adding the colour reference: red, green and blue
/// bytes followed by a reserved byte.
/// </summary>
internal class BrushStreamReader : BinaryReader
{
    public BrushStreamReader(Stream input) : base(input)
    {
    }

    /// <summary>
    /// Reads a four-byte colour reference; the reserved byte is skipped and the colour is opaque.
    /// </summary>
    public Color2 ReadColor()
    {
        byte red = ReadByte();
        byte green = ReadByte();
        byte blue = ReadByte();
        ReadByte();
        return new Color2(red, green, blue);
    }
}
