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

    /// <summary>
    /// Writes the layout: per glyph position whether it has a codec, and the codec's data offset and
    /// advance, then the glyph offsets. The figures themselves are stored apart, under the offsets.
    /// </summary>
    public void Save(System.IO.Stream stream)
    {
        using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8, true))
        {
            writer.Write(pathCodecs == null ? -1 : pathCodecs.Length);
            if (pathCodecs != null)
            {
                foreach (PathStreamCodec codec in pathCodecs)
                {
                    writer.Write(codec != null);
                    if (codec != null)
                    {
                        writer.Write(codec.GetOffset());
                        writer.Write(codec.GetWeight());
                    }
                }
            }
            writer.Write(glyphOffsets == null ? -1 : glyphOffsets.Length);
            if (glyphOffsets != null)
            {
                foreach (PointF offset in glyphOffsets)
                {
                    writer.Write(offset.X);
                    writer.Write(offset.Y);
                }
            }
        }
    }

    /// <summary>
    /// Reads what Save wrote. The codecs come back with their offsets and advances but no figures,
    /// which the scene reader loads from the offsets.
    /// </summary>
    public void Load(System.IO.Stream stream)
    {
        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream, System.Text.Encoding.UTF8, true))
        {
            int count = reader.ReadInt32();
            pathCodecs = count < 0 ? null : new PathStreamCodec[count];
            for (int i = 0; i < count; i++)
            {
                if (reader.ReadBoolean())
                {
                    pathCodecs[i] = new PathStreamCodec(null);
                    pathCodecs[i].SetOffset(reader.ReadInt32());
                    pathCodecs[i].SetWeight(reader.ReadSingle());
                }
            }
            count = reader.ReadInt32();
            glyphOffsets = count < 0 ? null : new PointF[count];
            for (int i = 0; i < count; i++)
            {
                glyphOffsets[i] = new PointF(reader.ReadSingle(), reader.ReadSingle());
            }
        }
    }
}
