using System.IO;

/// <summary>
/// Scans a section of a PostScript-like byte buffer. A section opens with one of the start
/// keywords and runs to one of the end markers; inside it, a child operator whose keyword matches
/// reads its own nested section and is handed to WriteObject, every other byte goes to Accept.
/// </summary>
internal abstract class IOperator
{
    private IOperator parent;
    private IOperator[] operators = new IOperator[0];
    private bool endRequired;

    /// <summary>The buffer being scanned, shared with the parent and the child operators.</summary>
    protected byte[] data;

    /// <summary>The markers that close a section.</summary>
    protected byte[][] endMarkers = new byte[0][];

    /// <summary>The keywords that open a section.</summary>
    protected byte[][] startKeywords = new byte[0][];

    protected IOperator(IOperator parent, byte[] buffer)
    {
        this.parent = parent;
        data = buffer;
    }

    public IOperator GetParent()
    {
        return parent;
    }

    /// <summary>Sets the operators that read nested sections.</summary>
    protected void SetOperators(IOperator[] value)
    {
        operators = value;
    }

    /// <summary>When set, a section that reaches the end of the buffer without an end marker is an error.</summary>
    protected void SetEndRequired(bool value)
    {
        endRequired = value;
    }

    protected byte[][] GetEndMarkers()
    {
        return endMarkers;
    }

    /// <summary>
    /// True for the white-space and delimiter bytes that end a number or a name.
    /// </summary>
    protected static bool IsTokenEnd(byte value)
    {
        switch (value)
        {
            case 0: case 9: case 10: case 12: case 13: case 32:
            case 40: case 41: case 60: case 62: case 91: case 93: case 123: case 125: case 47: case 37:
                return true;
        }
        return false;
    }

    /// <summary>Called before a section is read.</summary>
    public virtual void Reset()
    {
    }

    /// <summary>Called for each byte of the section that no child operator reads.</summary>
    protected virtual void Accept(int index)
    {
    }

    /// <summary>Called with each child operator after it has read its section.</summary>
    public virtual void WriteObject(object item)
    {
    }

    /// <summary>Called when the section ends.</summary>
    protected virtual void Finish()
    {
    }

    /// <summary>
    /// Returns the start keyword found at position, with its length, or null.
    /// </summary>
    protected virtual byte[] ReadToken(int position, out int length)
    {
        foreach (byte[] keyword in startKeywords)
        {
            if (ByteHelper.MatchesAt(data, position, keyword))
            {
                length = keyword.Length;
                return keyword;
            }
        }
        length = 0;
        return null;
    }

    /// <summary>
    /// Returns the end marker found at index, with its position, or null.
    /// </summary>
    protected virtual byte[] FindMatch(int index, out int position)
    {
        foreach (byte[] marker in GetEndMarkers())
        {
            if (ByteHelper.MatchesAt(data, index, marker))
            {
                position = index;
                return marker;
            }
        }
        position = -1;
        return null;
    }

    /// <summary>
    /// Looks for a start keyword at position; next is the position after it.
    /// </summary>
    protected bool TryReadBlock(int position, out byte[] keyword, out int next)
    {
        int length;
        keyword = ReadToken(position, out length);
        next = position + length;
        return keyword != null;
    }

    /// <summary>
    /// Reads the section body from start up to and including its end marker; length is the number
    /// of bytes read.
    /// </summary>
    public virtual void ReadChecked(int start, out int length)
    {
        Reset();
        int i = start;
        while (i < data.Length)
        {
            int markerPosition;
            byte[] marker = FindMatch(i, out markerPosition);
            if (marker != null)
            {
                length = markerPosition + marker.Length - start;
                Finish();
                return;
            }
            IOperator child = null;
            int keywordLength = 0;
            foreach (IOperator candidate in operators)
            {
                if (candidate.ReadToken(i, out keywordLength) != null)
                {
                    child = candidate;
                    break;
                }
            }
            if (child != null)
            {
                int childLength;
                child.ReadChecked(i + keywordLength, out childLength);
                WriteObject(child);
                i += keywordLength + childLength;
            }
            else
            {
                Accept(i);
                i++;
            }
        }
        if (endRequired)
        {
            throw new InvalidDataException();
        }
        length = i - start;
        Finish();
    }
}
