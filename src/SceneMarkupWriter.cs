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
