using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// Builds the node tree of a scene document as XmlLoader reports it. Every element opens a page
/// of the ContentReader, with a builder when a serializer knows its name; the binary entries go to
/// the reader's context; the entries element itself is passed over.
/// </summary>
internal sealed class ContentBuilder : CommandSink, IDisposable
{
    private readonly ContentReader reader;
    private readonly Stack<StringBuilder> texts = new Stack<StringBuilder>();

    public ContentBuilder(ContentReader reader)
    {
        this.reader = reader;
    }

    public ContentNode GetResult()
    {
        return reader.GetRootItem();
    }

    public override void AddBinaryEntry(int index, byte[] data)
    {
        reader.Context().Add(index, data);
    }

    /// <summary>
    /// The document starts: text left from an element that never closed is dropped.
    /// </summary>
    public override void StartDocument()
    {
        texts.Clear();
    }

    public override void StartElement(XmlTextReader element)
    {
        string name = element.Name;
        if (name == StringTable.Lookup(-823215220))
        {
            return;
        }

        NamedEntryRegistry attributes = new NamedEntryRegistry();
        if (element.MoveToFirstAttribute())
        {
            do
            {
                attributes.Register(new NamedEntry(element.Name, element.Value));
            }
            while (element.MoveToNextAttribute());
            // The loader asks the element, not its last attribute, whether it is empty.
            element.MoveToElement();
        }

        ElementSerializer serializer = reader.FindByName(name);
        if (serializer != null)
        {
            reader.BeginPageWithLayout(name, attributes, serializer);
        }
        else
        {
            reader.BeginPage(name, attributes);
        }
        texts.Push(new StringBuilder());
    }

    public override void AddText(string text)
    {
        if (texts.Count != 0)
        {
            texts.Peek().Append(text);
        }
    }

    /// <summary>
    /// The document ends: no element is open any more.
    /// </summary>
    public override void EndDocument()
    {
        texts.Clear();
    }

    public override void EndElement(XmlTextReader element)
    {
        if (element.Name == StringTable.Lookup(-823215220))
        {
            return;
        }

        StringBuilder text = texts.Pop();
        if (text.Length != 0)
        {
            reader.SetCurrentName(text.ToString());
        }
        reader.EndPage();
    }

    public void Dispose()
    {
        reader.Dispose();
    }
}
