using System.Drawing;
using System.IO;

/// <summary>
/// Reads the header record at the start of an EMF: the bounds in device pixels, and the size of
/// the reference device in pixels and millimetres, from which its resolution follows.
/// </summary>
internal sealed class PngHeaderReader
{
    private Rectangle bounds;
    private int devicePixelsX;
    private int devicePixelsY;
    private int deviceMillimetresX;
    private int deviceMillimetresY;

    public void Read(BinaryReader reader)
    {
        // Record type and size.
        reader.ReadUInt32();
        reader.ReadUInt32();
        int left = reader.ReadInt32();
        int top = reader.ReadInt32();
        int right = reader.ReadInt32();
        int bottom = reader.ReadInt32();
        bounds = Rectangle.FromLTRB(left, top, right, bottom);
        // The frame (four values in 0.01 mm), then signature, version, byte and record counts.
        for (int index = 0; index < 8; index++)
            reader.ReadInt32();
        // Handle count and reserved word, then description length and offset and palette size.
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt32();
        reader.ReadUInt32();
        reader.ReadUInt32();
        devicePixelsX = reader.ReadInt32();
        devicePixelsY = reader.ReadInt32();
        deviceMillimetresX = reader.ReadInt32();
        deviceMillimetresY = reader.ReadInt32();
    }

    public Rectangle GetBounds()
    {
        return bounds;
    }

    /// <summary>
    /// Horizontal resolution of the reference device in dpi, or 0 when its width in millimetres is
    /// 0.
    /// </summary>
    public float GetHorizontalDpi()
    {
        return ToDpi(devicePixelsX, deviceMillimetresX);
    }

    public float GetVerticalDpi()
    {
        return ToDpi(devicePixelsY, deviceMillimetresY);
    }

    private static float ToDpi(int pixels, int millimetres)
    {
        if (millimetres == 0)
            return 0f;
        // 25.4 millimetres to the inch: 1024 pixels over 270.93 mm is 96 dpi.
        return (float)(pixels * 25.4 / millimetres);
    }
}
