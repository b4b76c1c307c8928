using System.Text;

/// <summary>
/// Reads one "key value" line of a metrics file. It starts at any line that does not open with
/// white space and runs to the end of the line, which is left to the parent.
/// </summary>
internal sealed class EntrySectionHandler : ReadCheckedBase
{
    private StringBuilder line;
    private PdfDictionary entry;

    public EntrySectionHandler(DataBlock block, ReadCheckedBase parent) : base(block, parent)
    {
        SetOperators(new IOperator[0]);
    }

    /// <summary>
    /// The line read last: its first word is the key and the rest, trimmed, the string value.
    /// </summary>
    public PdfDictionary GetEntry()
    {
        return entry;
    }

    public override void Reset()
    {
        line = new StringBuilder();
        entry = null;
        base.Reset();
    }

    private static bool IsSpace(byte value)
    {
        return value == 9 || value == 10 || value == 12 || value == 13 || value == 32;
    }

    /// <summary>
    /// The keyword is empty: the first byte belongs to the key.
    /// </summary>
    protected override byte[] ReadToken(int position, out int length)
    {
        length = 0;
        bool lineStart = position == 0 || data[position - 1] == 10 || data[position - 1] == 13;
        if (lineStart && position < data.Length && !IsSpace(data[position]))
        {
            return new byte[0];
        }
        return null;
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (data[index] == 10 || data[index] == 13)
        {
            position = index;
            return new byte[0];
        }
        position = -1;
        return null;
    }

    protected override void Accept(int index)
    {
        line.Append((char)data[index]);
        base.Accept(index);
    }

    protected override void Finish()
    {
        string text = line.ToString().Trim();
        int space = text.IndexOfAny(new char[] { ' ', '\t' });
        entry = new PdfDictionary();
        entry.SetKey(space < 0 ? text : text.Substring(0, space));
        entry.SetValue(space < 0 ? string.Empty : text.Substring(space + 1).Trim());
        entry.SetType(PropertyType.String);
        base.Finish();
    }
}
