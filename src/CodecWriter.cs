using System.IO;

/// <summary>
/// Writes a scene document to a stream: the markup goes through Output, node trees through
/// Writer, and the binary entries collect in the context until the tree writer puts them out.
/// </summary>
internal sealed class CodecWriter : LocaleProvider
{
    private readonly SceneMarkupWriter output;
    private readonly TreeWriter writer;

    /// <summary>
    /// The stream stays open after the document is written.
    /// </summary>
    public CodecWriter(Stream stream)
    {
        output = new SceneMarkupWriter(this, stream);
        writer = new TreeWriter(this);
    }

    /// <summary>
    /// Whether child elements go on their own indented lines; set before writing.
    /// </summary>
    public void SetFormatted(bool formatted)
    {
        output.SetFormatted(formatted);
    }

    public SceneMarkupWriter Output()
    {
        return output;
    }

    public TreeWriter Writer()
    {
        return writer;
    }
}
