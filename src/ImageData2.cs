using System.Drawing;

/// <summary>
/// Glyph layout of a text run: per glyph position, the outline codec (its figures in font design
/// units, its weight the advance in points) and the offset of the glyph from its pen position.
/// </summary>
[System.Serializable]
internal sealed partial class ImageData2
{
    private PathStreamCodec[] pathCodecs;

    public PathStreamCodec[] GetPathCodecs()
    {
        return pathCodecs;
    }

    /// <summary>
    /// An effect applies only when it holds at least one figure codec.
    /// </summary>
    public bool IsValid()
    {
        return pathCodecs != null && pathCodecs.Length > 0;
    }

    private PointF[] glyphOffsets;

    /// <summary>The codec at a glyph position, or null when the position has none.</summary>
    public PathStreamCodec TryGetGlyphEntry(int index)
    {
        if (pathCodecs == null || index < 0 || index >= pathCodecs.Length)
        {
            return null;
        }
        return pathCodecs[index];
    }

    /// <summary>The advance at a glyph position, or -1 when the position has no codec.</summary>
    public float TryGetGlyphAdvance(int index)
    {
        PathStreamCodec entry = TryGetGlyphEntry(index);
        return entry != null ? entry.GetWeight() : -1f;
    }

    public float GetHorizontalOffSet(int index)
    {
        return GetGlyphOffset(index).X;
    }

    public float GetVerticalOffSet(int index)
    {
        return GetGlyphOffset(index).Y;
    }

    private PointF GetGlyphOffset(int index)
    {
        if (glyphOffsets == null || index < 0 || index >= glyphOffsets.Length)
        {
            return PointF.Empty;
        }
        return glyphOffsets[index];
    }
}
