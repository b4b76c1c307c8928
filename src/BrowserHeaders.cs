/*
 * A header collection that starts out with User-Agent and Accept set to values from StringTable.
 */
using System.Net;

internal sealed class BrowserHeaders : WebHeaderCollection
{
    #region Constructors and Destructors
    public BrowserHeaders()
    {
        base[HttpRequestHeader.UserAgent] = StringTable.Lookup(-823314300);
        base[HttpRequestHeader.Accept] = StringTable.Lookup(-823314145);
    }
    #endregion
}
