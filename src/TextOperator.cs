/*
 * Parses a parenthesised string byte by byte. FindMatch decides whether a ')' ends the string.
 * Accept decodes each byte into the buffer and tracks nesting depth, a pending backslash and a
 * pending octal escape. Finish flushes any unfinished octal escape and fixes the text. Reset
 * creates the buffer, so it must run before any byte is accepted.
 */
using System.Text;

/// <summary>
/// Reads a string in parentheses. Balanced parentheses inside stay in the text; a backslash escapes
/// the next byte (n, r, t, b, f name control characters, up to three octal digits give a byte).
/// </summary>
internal sealed class TextOperator : IOperator
{
    private StringBuilder buffer;
    private string text;
    private int depth;
    private bool escaped;
    private int octalDigits;
    private int octalValue;

    public TextOperator(IOperator parent, byte[] buffer) : base(parent, buffer)
    {
        startKeywords = new byte[1][] { new byte[1] { 40 } };
        endMarkers = new byte[1][] { new byte[1] { 41 } };
    }

    public string GetText()
    {
        return text;
    }

    public override void Reset()
    {
        buffer = new StringBuilder();
        text = null;
        depth = 0;
        escaped = false;
        octalDigits = 0;
        octalValue = 0;
        base.Reset();
    }

    /// <summary>
    /// The closing parenthesis ends the string only when it is not escaped and closes no inner one.
    /// </summary>
    protected override byte[] FindMatch(int index, out int position)
    {
        bool octalGoesOn = octalDigits > 0 && data[index] >= 48 && data[index] <= 55;
        // An escaped ')' or one closing an inner '(' stays in the text; in (a(b)c), only the last
        // ')' ends the string.
        if (!escaped && !octalGoesOn && depth == 0)
        {
            return base.FindMatch(index, out position);
        }
        position = -1;
        return null;
    }

    protected override void Accept(int index)
    {
        byte b = data[index];
        if (octalDigits > 0)
        {
            if (b >= 48 && b <= 55 && octalDigits < 3)
            {
                // Each digit shifts the value by one octal place; \101 gives 1, then 8, then 65,
                // and EndOctal then appends char 65.
                octalValue = octalValue * 8 + (b - 48);
                octalDigits++;
                if (octalDigits == 3)
                {
                    EndOctal();
                }
                base.Accept(index);
                return;
            }
            // A non-digit ends a shorter escape; in \7x, char 7 is appended and x is then handled
            // as an ordinary byte.
            EndOctal();
        }
        if (escaped)
        {
            escaped = false;
            switch (b)
            {
                case 110: buffer.Append('\n'); break;
                case 114: buffer.Append('\r'); break;
                case 116: buffer.Append('\t'); break;
                case 98: buffer.Append('\b'); break;
                case 102: buffer.Append('\f'); break;
                // A backslash before a line feed or carriage return appends nothing, which joins
                // the two source lines.
                case 10: case 13: break;
                default:
                    if (b >= 48 && b <= 55)
                    {
                        octalValue = b - 48;
                        octalDigits = 1;
                    }
                    else
                    {
                        // Any other escaped byte, such as \( or \\, is appended as itself without
                        // changing the depth.
                        buffer.Append((char)b);
                    }
                    break;
            }
        }
        else if (b == 92)
        {
            escaped = true;
        }
        else
        {
            if (b == 40)
            {
                depth++;
            }
            else if (b == 41)
            {
                depth--;
            }
            buffer.Append((char)b);
        }
        // Every path reaches base.Accept exactly once per byte, including the octal branch that
        // returns early.
        base.Accept(index);
    }

    private void EndOctal()
    {
        // Three octal digits can reach 511, so only the low byte is kept; \777 gives 511 & 255 =
        // 255.
        buffer.Append((char)(octalValue & 255));
        octalDigits = 0;
        octalValue = 0;
    }

    protected override void Finish()
    {
        // A string that ends inside a one- or two-digit octal escape still gets that byte.
        if (octalDigits > 0)
        {
            EndOctal();
        }
        text = buffer.ToString();
        base.Finish();
    }
}
