using System.Net;
using System.Text;

/// <summary>
/// A resource read from a FileWebResponse; the body is read once, on first use.
/// </summary>
internal sealed class FileResource : ResponseAdapter<FileWebResponse>
{
    public FileResource(FileWebResponse response, Encoding encoding) : base(response, encoding)
    {
    }
}
