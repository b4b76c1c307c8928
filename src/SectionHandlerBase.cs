using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads one section of a metrics file: it opens with a keyword at the start of a line, the rest of
/// that line (the item count) is skipped, and every following non-blank line is kept as text until
/// a line that starts with the keyword again closes the section.
/// </summary>
internal abstract class SectionHandlerBase : ReadCheckedBase
{
    private List<string> lines;
    private StringBuilder line;
    private bool countLineRead;

    protected SectionHandlerBase(DataBlock block, ReadCheckedBase parent, string keyword) : base(block, parent)
    {
        startKeywords = new byte[][] { Encoding.ASCII.GetBytes(keyword) };
        endMarkers = startKeywords;
        SetOperators(new IOperator[0]);
    }

    /// <summary>
    /// The lines of the section body, trimmed, in file order.
    /// </summary>
    protected List<string> GetLines()
    {
        return lines;
    }

    public override void Reset()
    {
        lines = new List<string>();
        line = new StringBuilder();
        countLineRead = false;
        base.Reset();
    }

    protected static bool IsLineStart(byte[] data, int position)
    {
        return position == 0 || data[position - 1] == 10 || data[position - 1] == 13;
    }

    protected override byte[] ReadToken(int position, out int length)
    {
        if (!IsLineStart(data, position))
        {
            length = 0;
            return null;
        }
        return base.ReadToken(position, out length);
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (!IsLineStart(data, index))
        {
            position = -1;
            return null;
        }
        return base.FindMatch(index, out position);
    }

    protected override void Accept(int index)
    {
        byte b = data[index];
        if (b == 10 || b == 13)
        {
            EndLine();
        }
        else
        {
            line.Append((char)b);
        }
        base.Accept(index);
    }

    protected override void Finish()
    {
        EndLine();
        base.Finish();
    }

    private void EndLine()
    {
        string text = line.ToString().Trim();
        line.Length = 0;
        // The first line break ends the keyword line, whose remainder is only the item count.
        if (!countLineRead)
        {
            countLineRead = true;
            return;
        }
        if (text.Length > 0)
        {
            lines.Add(text);
        }
    }

    /// <summary>
    /// The lines as string entries keyed by their first word.
    /// </summary>
    protected static PageResources ToEntries(IEnumerable<string> texts)
    {
        PageResources result = new PageResources();
        foreach (string text in texts)
        {
            PdfDictionary entry = new PdfDictionary();
            int space = text.IndexOfAny(new char[] { ' ', '\t' });
            entry.SetKey(space < 0 ? text : text.Substring(0, space));
            entry.SetValue(text);
            entry.SetType(PropertyType.String);
            result.GetEntries().Add(entry);
        }
        return result;
    }
}
