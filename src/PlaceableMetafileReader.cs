using System.Drawing;
using System.IO;

/// <summary>
/// Reads the 22-byte header that a placeable WMF puts before the metafile: key, handle, bounding
/// box in metafile units, units per inch, reserved word and checksum.
/// </summary>
internal sealed class PlaceableMetafileReader
{
    private short left;
    private short top;
    private short right;
    private short bottom;
    private ushort unitsPerInch;

    public void ReadHeader(BinaryReader reader)
    {
        reader.ReadUInt32();
        reader.ReadInt16();
        left = reader.ReadInt16();
        top = reader.ReadInt16();
        right = reader.ReadInt16();
        bottom = reader.ReadInt16();
        unitsPerInch = reader.ReadUInt16();
        reader.ReadUInt32();
        reader.ReadUInt16();
    }

    /// <summary>
    /// The bounding box, in metafile units.
    /// </summary>
    public RectangleF GetBounds()
    {
        return RectangleF.FromLTRB(left, top, right, bottom);
    }

    /// <summary>
    /// Metafile units per inch.
    /// </summary>
    public ushort GetUnitsPerInch()
    {
        return unitsPerInch;
    }
}
