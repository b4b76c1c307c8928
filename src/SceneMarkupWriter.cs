using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Writes the markup of a scene document in the form ContentReader reads back. Plain values
/// (numbers, flags, enums, colours, matrices, attribute strings) become attributes of the open
/// element; structured values (points, sizes, text, nested nodes, binary data) become property
/// elements named by the key. Numbers use the owner's culture, which the reader parses with too,
/// so all attributes of an element must be written before its first property element.
/// </summary>
internal sealed class SceneMarkupWriter
{
    private readonly CodecWriter owner;
    private readonly XmlTextWriter writer;

    public SceneMarkupWriter(CodecWriter owner, Stream stream)
    {
        this.owner = owner;
        writer = new XmlTextWriter(stream, new UTF8Encoding(false));
        writer.Formatting = Formatting.None;
    }

    public void SetFormatted(bool formatted)
    {
        writer.Formatting = formatted ? Formatting.Indented : Formatting.None;
    }

    /// <summary>
    /// Starts the document and opens its document element.
    /// </summary>
    public void StartDocument(string name)
    {
        writer.WriteStartDocument();
        writer.WriteStartElement(name);
    }

    /// <summary>
    /// Closes every open element and flushes; the stream stays open.
    /// </summary>
    public void EndDocument()
    {
        writer.WriteEndDocument();
        writer.Flush();
    }

    public void StartElement(string name)
    {
        writer.WriteStartElement(name);
    }

    public void EndElement()
    {
        writer.WriteEndElement();
    }

    public void WriteAttribute(string name, string value)
    {
        writer.WriteAttributeString(name, value);
    }

    public void WriteText(string text)
    {
        writer.WriteString(text);
    }

    public void Write(string name, float value)
    {
        WriteAttribute(name, value.ToString("R", owner.Culture));
    }

    public void Write(string name, double value)
    {
        WriteAttribute(name, value.ToString("R", owner.Culture));
    }

    public void Write(string name, int value)
    {
        WriteAttribute(name, value.ToString(owner.Culture));
    }

    public void Write(string name, bool value)
    {
        WriteAttribute(name, value.ToString());
    }

    /// <summary>
    /// Writes a colour as "#AARRGGBB", the form the reader parses after its first character.
    /// </summary>
    public void Write(string name, Color2 value)
    {
        WriteAttribute(name, string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",
            value.GetAlpha(), value.GetRed(), value.GetGreen(), value.GetBlue()));
    }

    /// <summary>
    /// Writes a matrix as its six elements separated by spaces, in the order of the matrix
    /// constructor, which is how the reader parses them.
    /// </summary>
    public void Write(string name, AffineMatrix2 value)
    {
        float[] elements = value.GetElements();
        string[] parts = new string[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            parts[i] = elements[i].ToString("R", owner.Culture);
        }
        WriteAttribute(name, string.Join(" ", parts));
    }

    /// <summary>
    /// Writes an enum member by its name.
    /// </summary>
    public void Write(string name, Enum value)
    {
        WriteAttribute(name, value.ToString());
    }

    /// <summary>
    /// Writes a text as the content of its own element, so that any text survives, line breaks
    /// included.
    /// </summary>
    public void Write(string name, string text)
    {
        StartElement(name);
        WriteText(text);
        EndElement();
    }

    public void Write(string name, PointF value)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823287845), value.X);
        Write(StringTable.Lookup(-823288029), value.Y);
        EndElement();
    }

    public void Write(string name, SizeF value)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823221187), value.Width);
        Write(StringTable.Lookup(-823221199), value.Height);
        EndElement();
    }

    /// <summary>
    /// Writes a rectangle as an element with its position and size, the keys of a point and a size.
    /// </summary>
    public void Write(string name, RectangleF value)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823287845), value.X);
        Write(StringTable.Lookup(-823288029), value.Y);
        Write(StringTable.Lookup(-823221187), value.Width);
        Write(StringTable.Lookup(-823221199), value.Height);
        EndElement();
    }

    /// <summary>
    /// Writes numbers separated by single spaces.
    /// </summary>
    public void Write(string name, float[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i].ToString("R", owner.Culture);
        }
        WriteAttribute(name, string.Join(" ", parts));
    }

    /// <summary>
    /// Writes a brush as an element named by the key holding one element named by the brush kind,
    /// with the values the fill reader reads for that kind.
    /// </summary>
    public void Write(string name, FontSource2 brush)
    {
        StartElement(name);
        switch (brush.GetFont())
        {
            case BrushType.Solid:
                StartElement(StringTable.Lookup(-823214854));
                Write(StringTable.Lookup(-823305151), ((BrushSource)brush).GetColor());
                break;
            case BrushType.Texture:
                WriteImageBrush((ImageBrush)brush);
                break;
            case BrushType.Hatch:
                HatchBrush hatch = (HatchBrush)brush;
                StartElement(StringTable.Lookup(-823214954));
                Write(StringTable.Lookup(-823214721), hatch.GetBackColor());
                Write(StringTable.Lookup(-823214747), hatch.GetForeColor());
                Write(StringTable.Lookup(-823214829), hatch.GetHatchStyle());
                break;
            case BrushType.LinearGradient:
                WriteLinearGradient((LinearGradientShading)brush);
                break;
            case BrushType.PathGradient:
                WritePathGradient((PathGradientBrush2)brush);
                break;
            default:
                throw new NotSupportedException();
        }
        EndElement();
        EndElement();
    }

    private void WriteImageBrush(ImageBrush brush)
    {
        StartElement(StringTable.Lookup(-823214875));
        Write(StringTable.Lookup(-823214469), owner.Context().Add(brush.GetImageData()));
        if (brush.GetTransform() != null)
        {
            Write(StringTable.Lookup(-823304316), brush.GetTransform());
        }
        Write(StringTable.Lookup(-823214935), brush.GetWrapMode());
        Write(StringTable.Lookup(-823304283), brush.GetScale());
        Write(StringTable.Lookup(-823214754), brush.GetBounds());
        if (brush.GetColors() != null)
        {
            StartElement(StringTable.Lookup(-823214770));
            foreach (Color2 color in brush.GetColors())
            {
                StartElement(StringTable.Lookup(-823214770));
                Write(StringTable.Lookup(-823215884), color);
                EndElement();
            }
            EndElement();
        }
    }

    /// <summary>
    /// Attributes come before the element values (rectangle, stops, points), as the reader needs.
    /// </summary>
    private void WriteLinearGradient(LinearGradientShading brush)
    {
        StartElement(StringTable.Lookup(-823305099));
        Write(StringTable.Lookup(-823214798), brush.GetGradientVariation());
        Write(StringTable.Lookup(-823214810), brush.IsAngleScalable());
        if (brush.GetStartColor() != null)
        {
            Write(StringTable.Lookup(-823214633), brush.GetStartColor());
        }
        if (brush.GetEndColor() != null)
        {
            Write(StringTable.Lookup(-823214650), brush.GetEndColor());
        }
        WriteShadingAttributes(brush);
        Write(StringTable.Lookup(-823214846), brush.GetBounds());
        WriteStops(brush.GetGradientStops());
        Write(StringTable.Lookup(-823305207), brush.GetStartPoint());
        Write(StringTable.Lookup(-823305160), brush.GetEndPoint());
    }

    /// <summary>
    /// The reader takes the first figure of the path resource as the gradient's path, so the path
    /// is written inside a container path. The brush path's parent is kept as it was.
    /// </summary>
    private void WritePathGradient(PathGradientBrush2 brush)
    {
        StartElement(StringTable.Lookup(-823214975));
        WriteShadingAttributes(brush);
        GlyphPath container = new GlyphPath();
        ContentNode parent = brush.GetPath().GetParent();
        container.AddChild(brush.GetPath());
        try
        {
            Write(StringTable.Lookup(-823220990), (ContentNode)container);
        }
        finally
        {
            brush.GetPath().SetParent(parent);
        }
        Write(StringTable.Lookup(-823214671), brush.GetCenter());
        WriteStops(brush.GetGradientStops());
        Write(StringTable.Lookup(-823214685), brush.GetFocusScales());
    }

    private void WriteShadingAttributes(ShadingBase brush)
    {
        if (brush.GetTransform() != null)
        {
            Write(StringTable.Lookup(-823304316), brush.GetTransform());
        }
        Write(StringTable.Lookup(-823214935), brush.GetWrapMode());
        if (brush.GetBlendFactors() != null)
        {
            Write(StringTable.Lookup(-823214601), brush.GetBlendFactors());
        }
        if (brush.GetBlendPositions() != null)
        {
            Write(StringTable.Lookup(-823214624), brush.GetBlendPositions());
        }
    }

    private void WriteStops(ColorStop[] stops)
    {
        StartElement(StringTable.Lookup(-823214705));
        foreach (ColorStop stop in stops)
        {
            StartElement(StringTable.Lookup(-823214705));
            Write(StringTable.Lookup(-823305151), stop.GetColor());
            Write(StringTable.Lookup(-823214486), stop.GetOffset());
            EndElement();
        }
        EndElement();
    }

    /// <summary>
    /// Writes a pen with every setting the reader restores; the brush comes last as it is an
    /// element.
    /// </summary>
    public void Write(string name, StrokeStyle pen)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823215856), pen.GetAlignment());
        if (pen.GetCompoundArray() != null)
        {
            Write(StringTable.Lookup(-823215872), pen.GetCompoundArray());
        }
        Write(StringTable.Lookup(-823215828), pen.GetDashCap());
        Write(StringTable.Lookup(-823215838), pen.GetDashOffset());
        if (pen.GetDashPattern() != null)
        {
            Write(StringTable.Lookup(-823215667), pen.GetDashPattern());
        }
        Write(StringTable.Lookup(-823215617), pen.GetDashStyle());
        Write(StringTable.Lookup(-823215633), pen.GetEndCap());
        Write(StringTable.Lookup(-823215646), pen.GetLineJoin());
        Write(StringTable.Lookup(-823215725), pen.GetMiterLimit());
        Write(StringTable.Lookup(-823215742), pen.GetStartCap());
        Write(StringTable.Lookup(-823221187), pen.GetWidth());
        if (pen.GetBrush() != null)
        {
            Write(StringTable.Lookup(-823215693), pen.GetBrush());
        }
        EndElement();
    }

    /// <summary>
    /// Writes a link area: its kind, then the target of a link to a named target or the page of a
    /// page link, then its bounds. A region made from a kind alone gets neither.
    /// </summary>
    public void Write(string name, ClipRegion region)
    {
        StartElement(name);
        if (region.GetTarget() != null)
        {
            Write(StringTable.Lookup(-823215940), region.GetJumpType());
            WriteAttribute(StringTable.Lookup(-823323555), region.GetTarget());
        }
        else if (region.GetJumpType() == Aspose.Rendering.ApsJumpType.NoJump)
        {
            Write(StringTable.Lookup(-823215940), Aspose.Rendering.ApsJumpType.PageNum);
            Write(StringTable.Lookup(-823313603), region.GetPageNumber());
        }
        else
        {
            Write(StringTable.Lookup(-823215940), region.GetJumpType());
        }
        Write(StringTable.Lookup(-823215987), region.GetBounds());
        EndElement();
    }

    /// <summary>
    /// Writes a font by size, style, family and capitals. A font read from bytes rather than found
    /// on the system also stores its bytes as a binary entry, which the reader loads before it
    /// would look the family up.
    /// </summary>
    public void Write(string name, FontInfo font)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823215705), font.GetSize());
        Write(StringTable.Lookup(-823214506), font.GetStyle());
        WriteAttribute(StringTable.Lookup(-823270392), font.GetFamilyName());
        Write(StringTable.Lookup(-823214518), font.IsCapitals() ? Aspose.Foundation.Drawing.FontCapitals.SmallCaps : Aspose.Foundation.Drawing.FontCapitals.Normal);
        ByteArrayFontSource source = font.GetMetrics().GetFontFile() as ByteArrayFontSource;
        if (source != null)
        {
            using (Stream stream = source.OpenStream())
            {
                Write(StringTable.Lookup(-823214469), owner.Context().Add(ImageStreamHelper.ReadAllBytes(stream)));
            }
        }
        EndElement();
    }

    /// <summary>
    /// Stores the figures of each glyph codec of the layout as a binary entry and records the entry
    /// in the codec, where the layout's saved form refers to it. A codec at several positions is
    /// stored once.
    /// </summary>
    public void Write(ImageData2 layout)
    {
        if (layout.GetPathCodecs() == null)
        {
            return;
        }
        System.Collections.Generic.HashSet<PathStreamCodec> stored = new System.Collections.Generic.HashSet<PathStreamCodec>();
        foreach (PathStreamCodec codec in layout.GetPathCodecs())
        {
            if (codec == null || !stored.Add(codec))
            {
                continue;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter data = new BinaryWriter(stream))
                {
                    codec.WriteFigures(data);
                    data.Flush();
                    codec.SetOffset(owner.Context().Add(stream.ToArray()));
                }
            }
        }
    }

    /// <summary>
    /// Writes a node with its children inside an element named by the key.
    /// </summary>
    public void Write(string name, ContentNode node)
    {
        StartElement(name);
        owner.Writer().WriteNode(node);
        EndElement();
    }

    /// <summary>
    /// Stores the bytes as a binary entry of the document and writes an element that refers to it
    /// by index.
    /// </summary>
    public void Write(string name, byte[] data)
    {
        StartElement(name);
        Write(StringTable.Lookup(-823214469), owner.Context().Add(data));
        EndElement();
    }
}
