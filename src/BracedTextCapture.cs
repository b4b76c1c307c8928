/*
 * Captures the bytes the operator accepts as ASCII text up to an end marker, tracking brace depth
 * so the marker ends the capture only outside braces. Finish stores the collected text, and Reset
 * clears the text, the buffer and the depth.
 */
using System.Text;

internal sealed class BracedTextCapture : IOperator
{
    private string capturedText;

    private StringBuilder buffer;

    private int depth;

    public BracedTextCapture(IOperator parent, byte[] buf) : base(parent, buf)
    {
        SetEndRequired(true);
        endMarkers = new byte[1][] { Encoding.ASCII.GetBytes(StringTable.Lookup(-823263938)) };
        startKeywords = new byte[1][] { Encoding.ASCII.GetBytes(StringTable.Lookup(-823263946)) };
        buffer = new StringBuilder();
    }

    public string CapturedText()
    {
        return capturedText;
    }

    public void CapturedText(string a)
    {
        capturedText = a;
    }

    public override void Reset()
    {
        capturedText = null;
        buffer = new StringBuilder();
        depth = 0;
        base.Reset();
    }

    protected override byte[] FindMatch(int i, out int pos)
    {
        pos = -1;
        byte[] array = GetEndMarkers()[0];
        // Depth must be zero, so a marker inside an open brace pair is not reported as the end.
        if (ByteHelper.MatchesAt(data, i, array) && depth == 0)
        {
            pos = i;
            return array;
        }
        return null;
    }

    protected override void Accept(int i)
    {
        // Bytes 123 and 125 are ASCII '{' and '}'; for "{a}" the depth goes to 1, then back to 0.
        if (data[i] == 123)
        {
            depth++;
        }
        else if (data[i] == 125)
        {
            depth--;
        }
        buffer.Append(Encoding.ASCII.GetString(new byte[1] { data[i] }));
        base.Accept(i);
    }

    protected override void Finish()
    {
        capturedText = buffer.ToString();
        base.Finish();
    }
}
