using System.Net;
using System.Text;

/// <summary>
/// A resource read from a FtpWebResponse; the body is read once, on first use.
/// </summary>
internal sealed class FtpResource : ResponseAdapter<FtpWebResponse>
{
    public FtpResource(FtpWebResponse response, Encoding encoding) : base(response, encoding)
    {
    }
}
