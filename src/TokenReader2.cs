using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Walks the elements of an XML document for a parser: attributes are read on the current element,
/// <see cref="MoveToNextChild(string)"/> steps through the child elements of an open element and
/// <see cref="SkipElement()"/> skips the current element whole.
/// </summary>
internal sealed class TokenReader2
{
  /// <summary>
  /// The underlying reader.
  /// </summary>
  private readonly XmlReader reader;
  /// <summary>
  /// The elements whose children are being walked, innermost on top: name and depth.
  /// </summary>
  private readonly Stack<KeyValuePair<string, int>> open = new Stack<KeyValuePair<string, int>>();
  /// <summary>
  /// Whether the reader stands on a child element handed out by <see cref="MoveToNextChild(string)"/>
  /// that the caller has neither entered nor skipped.
  /// </summary>
  private bool pending;

  /// <summary>
  /// Initializes a new instance of the <see cref="TokenReader2"/> class.
  /// </summary>
  /// <param name="reader">The reader, before or on the element to parse.</param>
  internal TokenReader2(XmlReader reader)
  {
    this.reader = reader;
  }

  /// <summary>
  /// Gets the local name of the current element.
  /// </summary>
  internal string GetLocalName()
  {
    this.reader.MoveToContent();
    return this.reader.LocalName;
  }

  /// <summary>
  /// Moves to the next child element of the open element <paramref name="name"/>; when the reader
  /// stands on that element and it is not open yet, opens it and moves to its first child.
  /// </summary>
  /// <param name="name">Local name of the element whose children are walked.</param>
  /// <returns>True when the reader stands on a child; false once the element has ended
  /// (the reader is then past its end).</returns>
  internal bool MoveToNextChild(string name)
  {
    if (this.IsOpen(name))
    {
      // Leave the inner elements a caller stopped walking before their end.
      while (this.open.Peek().Key != name)
      {
        this.MoveToEnd(this.open.Peek().Value);
        this.reader.Read();
        this.open.Pop();
        this.pending = false;
      }
      if (this.pending)
      {
        this.reader.Skip();
        this.pending = false;
      }
      return this.NextChild();
    }

    this.reader.MoveToContent();
    if (this.reader.NodeType != XmlNodeType.Element || this.reader.LocalName != name)
    {
      return false;
    }
    this.pending = false;
    if (this.reader.IsEmptyElement)
    {
      this.reader.Read();
      return false;
    }
    this.open.Push(new KeyValuePair<string, int>(name, this.reader.Depth));
    this.reader.Read();
    return this.NextChild();
  }

  /// <summary>
  /// Skips the current element with everything in it.
  /// </summary>
  internal void SkipElement()
  {
    this.reader.Skip();
    this.pending = false;
  }

  /// <summary>
  /// Gets an attribute of the current element as a number.
  /// </summary>
  /// <param name="name">Attribute name.</param>
  /// <param name="defaultValue">Value when the attribute is missing.</param>
  internal double GetDoubleAttribute(string name, double defaultValue)
  {
    string text = this.reader.GetAttribute(name);
    return text == null ? defaultValue : XmlConvert.ToDouble(text);
  }

  /// <summary>
  /// Gets an attribute of the current element as a flag.
  /// </summary>
  /// <param name="name">Attribute name.</param>
  /// <param name="defaultValue">Value when the attribute is missing.</param>
  internal bool GetBooleanAttribute(string name, bool defaultValue)
  {
    string text = this.reader.GetAttribute(name);
    return text == null ? defaultValue : XmlConvert.ToBoolean(text);
  }

  /// <summary>
  /// Gets an attribute of the current element as text.
  /// </summary>
  /// <param name="name">Attribute name.</param>
  /// <param name="defaultValue">Value when the attribute is missing.</param>
  internal string GetStringAttribute(string name, string defaultValue)
  {
    string text = this.reader.GetAttribute(name);
    return text ?? defaultValue;
  }

  /// <summary>
  /// Determines whether the element with the given name is open.
  /// </summary>
  private bool IsOpen(string name)
  {
    foreach (KeyValuePair<string, int> entry in this.open)
    {
      if (entry.Key == name)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Moves to the end tag of the open element at the given depth.
  /// </summary>
  private void MoveToEnd(int depth)
  {
    while (!(this.reader.NodeType == XmlNodeType.EndElement && this.reader.Depth == depth) && !this.reader.EOF)
    {
      this.reader.Read();
    }
  }

  /// <summary>
  /// From the current node, moves to the next child element of the innermost open element,
  /// or past its end tag (closing it) when no child is left.
  /// </summary>
  private bool NextChild()
  {
    int depth = this.open.Peek().Value;
    while (!this.reader.EOF)
    {
      if (this.reader.NodeType == XmlNodeType.Element && this.reader.Depth == depth + 1)
      {
        this.pending = true;
        return true;
      }
      if (this.reader.NodeType == XmlNodeType.EndElement && this.reader.Depth == depth)
      {
        this.reader.Read();
        break;
      }
      this.reader.Read();
    }
    this.open.Pop();
    return false;
  }
}
