using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Writes page markup (elements and attributes) to a stream. Names are written exactly as given,
/// prefixes and namespace declarations included, so the caller declares its namespaces as plain
/// attributes of the root element. The names of the open elements are kept on a stack, so that a
/// property element can be named after its parent.
/// </summary>
internal sealed class MarkupWriter
{
    private readonly XmlTextWriter writer;
    private readonly Stack<string> prefixStack = new Stack<string>();

    /// <summary>
    /// Creates a writer over the stream. The stream stays open after the document ends.
    /// </summary>
    /// <param name="stream">The stream the UTF-8 markup goes to.</param>
    /// <param name="indent">Whether child elements go on their own indented lines.</param>
    internal MarkupWriter(Stream stream, bool indent)
        : this(stream, new UTF8Encoding(false), indent)
    {
    }

    /// <summary>
    /// Creates a writer over the stream in the given encoding. The stream stays open after the document ends.
    /// </summary>
    internal MarkupWriter(Stream stream, Encoding encoding, bool indent)
    {
        this.writer = new XmlTextWriter(stream, encoding);
        // Names carry their own prefixes; the writer does no namespace bookkeeping of its own.
        this.writer.Namespaces = false;
        this.writer.Formatting = indent ? Formatting.Indented : Formatting.None;
    }

    internal XmlWriter GetXmlWriter()
    {
        return this.writer;
    }

    /// <summary>
    /// The names of the open elements, innermost on top.
    /// </summary>
    internal Stack<string> GetPrefixStack()
    {
        return this.prefixStack;
    }

    /// <summary>
    /// Starts the document and opens its root element.
    /// </summary>
    internal void StartRootElement(string name)
    {
        this.writer.WriteStartDocument();
        this.StartElement(name);
    }

    internal void StartElement(string name)
    {
        this.writer.WriteStartElement(name);
        this.prefixStack.Push(name);
    }

    internal void EndElement()
    {
        this.writer.WriteEndElement();
        this.prefixStack.Pop();
    }

    /// <summary>
    /// Closes every element still open, ends the document and flushes the stream.
    /// </summary>
    internal void EndDocument()
    {
        this.writer.WriteEndDocument();
        this.prefixStack.Clear();
        this.writer.Flush();
    }

    /// <summary>
    /// Writes the buffered markup to the stream; open elements stay open.
    /// </summary>
    internal void Flush()
    {
        this.writer.Flush();
    }

    internal void WriteAttribute(string name, string value)
    {
        this.writer.WriteAttributeString(name, value);
    }

    /// <summary>
    /// Writes text content into the open element.
    /// </summary>
    internal void WriteText(string text)
    {
        this.writer.WriteString(text);
    }

    /// <summary>
    /// Writes an element holding the text; no text gives an empty element.
    /// </summary>
    internal void WriteElement(string name, string text)
    {
        this.StartElement(name);
        this.WriteText(text);
        this.EndElement();
    }

    /// <summary>
    /// Writes an element holding the moment as W3C date-time text in UTC.
    /// </summary>
    internal void WriteElement(string name, DateTime value)
    {
        this.WriteElement(name, NumberFormatter2.FormatDateTime(value));
    }

    /// <summary>
    /// Writes an element holding the text only when there is text; otherwise writes nothing.
    /// </summary>
    internal void WriteOptionalElement(string name, string text)
    {
        if (!string.IsNullOrEmpty(text))
            this.WriteElement(name, text);
    }

    /// <summary>
    /// Writes the attribute when its value differs from the default, or always when
    /// <paramref name="required"/> is set (an attribute the markup must carry even at its default).
    /// </summary>
    internal void WriteAttributeIfNotDefault(string name, string value, string defaultValue, bool required)
    {
        if (required || !string.Equals(value, defaultValue, StringComparison.Ordinal))
            this.WriteAttribute(name, value);
    }

    internal void WriteFloatAttribute(string name, float value)
    {
        this.WriteAttribute(name, NumberFormatter2.FormatFloat(value));
    }

    /// <summary>
    /// Writes a text attribute. A text beginning with an opening brace would be read as a markup
    /// extension, so it is escaped with a leading empty brace pair. No text writes nothing.
    /// </summary>
    internal void WriteUnicodeAttribute(string name, string text)
    {
        if (text == null)
            return;
        this.WriteAttribute(name, text.StartsWith("{", StringComparison.Ordinal) ? "{}" + text : text);
    }

    /// <summary>
    /// Writes a point as "x,y".
    /// </summary>
    internal void WriteValueAttribute(string name, float x, float y)
    {
        this.WriteAttribute(name, NumberFormatter2.FormatFloat(x) + "," + NumberFormatter2.FormatFloat(y));
    }

    /// <summary>
    /// Writes a rectangle as "x,y,width,height".
    /// </summary>
    internal void WriteValueAttribute(string name, RectangleF value)
    {
        this.WriteAttribute(name, string.Join(",",
            NumberFormatter2.FormatFloat(value.X),
            NumberFormatter2.FormatFloat(value.Y),
            NumberFormatter2.FormatFloat(value.Width),
            NumberFormatter2.FormatFloat(value.Height)));
    }

    /// <summary>
    /// Writes a matrix as "m11,m12,m21,m22,offsetX,offsetY".
    /// </summary>
    internal void WriteValueAttribute(string name, AffineMatrix2 value)
    {
        this.WriteAttribute(name, string.Join(",",
            NumberFormatter2.FormatFloat(value.GetM11()),
            NumberFormatter2.FormatFloat(value.GetM12()),
            NumberFormatter2.FormatFloat(value.GetM21()),
            NumberFormatter2.FormatFloat(value.GetM22()),
            NumberFormatter2.FormatFloat(value.GetOffsetX()),
            NumberFormatter2.FormatFloat(value.GetOffsetY())));
    }

    /// <summary>
    /// Writes a colour as "#AARRGGBB".
    /// </summary>
    internal void WriteValueAttribute(string name, Color2 value)
    {
        this.WriteAttribute(name, string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}",
            value.GetAlpha(), value.GetRed(), value.GetGreen(), value.GetBlue()));
    }
}
