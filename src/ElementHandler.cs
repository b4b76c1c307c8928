using System.Xml;

/// <summary>
/// Receives the markup of a scene document as XmlLoader reads it: the start and end of the
/// document element, the start and end of every other element, and text.
/// </summary>
internal abstract class ElementHandler
{
    /// <summary>
    /// The document element starts.
    /// </summary>
    public abstract void StartDocument();

    /// <summary>
    /// An element starts; the reader stands on it, its attributes readable.
    /// </summary>
    public abstract void StartElement(XmlTextReader reader);

    /// <summary>
    /// Text or whitespace inside the current element.
    /// </summary>
    public abstract void AddText(string text);

    /// <summary>
    /// The document element ends.
    /// </summary>
    public abstract void EndDocument();

    /// <summary>
    /// An element ends; empty elements end right after they start.
    /// </summary>
    public abstract void EndElement(XmlTextReader reader);
}
