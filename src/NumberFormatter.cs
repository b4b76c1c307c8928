using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Writes PDF tokens to a stream: raw text, numbers, keys with their values, and dictionary
/// brackets. Keys and values are written as given (the caller supplies names with their slash);
/// literal strings are escaped. Numbers use the invariant culture with at most five decimals.
/// </summary>
internal class NumberFormatter
{
    /// <summary>
    /// Largest translation written in one step; PDF readers limit reals to about 32767.
    /// </summary>
    private const float MaxTranslation = 32000f;

    private readonly Stream stream;
    private long position;
    private bool atLineStart = true;

    internal NumberFormatter(Stream stream)
    {
        this.stream = stream;
    }

    internal Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// Bytes written through this formatter so far.
    /// </summary>
    internal long GetPosition()
    {
        return position;
    }

    internal void Write(string text)
    {
        if (text.Length == 0)
            return;
        WriteBytes(ToBytes(text));
    }

    internal void Write(float value)
    {
        Write(FormatNumber(value));
    }

    internal void WriteSpace()
    {
        Write(" ");
    }

    internal void WriteLine()
    {
        Write("\n");
    }

    /// <summary>
    /// Writes the bytes unchanged and keeps the position count.
    /// </summary>
    internal void WriteBytes(byte[] data)
    {
        WriteBytes(data, 0, data.Length);
    }

    internal void WriteBytes(byte[] data, int offset, int count)
    {
        if (count == 0)
            return;
        stream.Write(data, offset, count);
        position += count;
        atLineStart = data[offset + count - 1] == (byte)'\n';
    }

    /// <summary>
    /// Starts a new line unless the last byte written ended one.
    /// </summary>
    internal void EnsureLineStart()
    {
        if (!atLineStart)
            WriteLine();
    }

    /// <summary>
    /// Writes one token (a key or a value) followed by a space.
    /// </summary>
    internal void WriteToken(string token)
    {
        Write(token);
        WriteSpace();
    }

    /// <summary>
    /// Writes a character code as four hexadecimal digits, the form used inside a hex string.
    /// </summary>
    internal void WriteHexCode(int code)
    {
        Write(code.ToString("X4", CultureInfo.InvariantCulture));
    }

    internal void WriteIntEntry(string key, int value)
    {
        WriteEntry(key, value.ToString(CultureInfo.InvariantCulture));
    }

    internal void WriteNumberEntry(string key, float value)
    {
        WriteEntry(key, FormatNumber(value));
    }

    internal void WriteBoolEntry(string key, bool value)
    {
        WriteEntry(key, value ? "true" : "false");
    }

    /// <summary>
    /// Writes the key with the value as a literal string when asString is set, else as written.
    /// </summary>
    internal void WriteEntry(string key, string value, bool asString)
    {
        WriteEntry(key, asString ? FormatString(value) : value);
    }

    /// <summary>
    /// Writes the key with an array of the text (as a literal string) and two values.
    /// </summary>
    internal void WriteArrayEntry(string key, string text, string first, string second)
    {
        WriteEntry(key, "[" + FormatString(text) + " " + first + " " + second + "]");
    }

    /// <summary>
    /// Writes the key with the rectangle as [left top right bottom].
    /// </summary>
    internal void WriteRectangleEntry(string key, RectangleF rectangle)
    {
        WriteEntry(key, FormatRectangle(rectangle));
    }

    internal void WriteMatrixEntry(string key, AffineMatrix2 matrix)
    {
        WriteEntry(key, "[" + FormatMatrix(matrix) + "]");
    }

    /// <summary>
    /// Writes a key and its value on one line.
    /// </summary>
    internal void WriteEntry(string key, string value)
    {
        Write(key);
        WriteSpace();
        Write(value);
        WriteLine();
    }

    /// <summary>
    /// Opens a dictionary.
    /// </summary>
    internal void BeginDictionary()
    {
        Write("<<");
        WriteLine();
    }

    /// <summary>
    /// Closes a dictionary.
    /// </summary>
    internal void EndDictionary()
    {
        Write(">>");
        WriteLine();
    }

    /// <summary>
    /// Turns a literal string into its written form; the object serialiser overrides this to
    /// encrypt strings.
    /// </summary>
    internal virtual string FormatString(string text)
    {
        return EscapeString(ToBytes(text));
    }

    internal static byte[] ToBytes(string text)
    {
        byte[] bytes = new byte[text.Length];
        for (int i = 0; i < text.Length; i++)
            bytes[i] = text[i] < 256 ? (byte)text[i] : (byte)'?';
        return bytes;
    }

    /// <summary>
    /// Writes bytes as a literal string, escaping the backslash, the parentheses and the control
    /// characters.
    /// </summary>
    internal static string EscapeString(byte[] data)
    {
        StringBuilder builder = new StringBuilder(data.Length + 2);
        builder.Append('(');
        foreach (byte b in data)
        {
            switch (b)
            {
                case (byte)'(':
                case (byte)')':
                case (byte)'\\':
                    builder.Append('\\').Append((char)b);
                    break;
                case (byte)'\r':
                    builder.Append("\\r");
                    break;
                case (byte)'\n':
                    builder.Append("\\n");
                    break;
                default:
                    if (b < 32 || b > 126)
                        builder.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
                    else
                        builder.Append((char)b);
                    break;
            }
        }
        builder.Append(')');
        return builder.ToString();
    }

    /// <summary>
    /// Formats a number with at most five decimals, no exponent and no trailing zeros.
    /// </summary>
    internal static string FormatNumber(float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            value = 0f;
        string text = Math.Round((double)value, 5).ToString("0.#####", CultureInfo.InvariantCulture);
        return text == "-0" ? "0" : text;
    }

    /// <summary>
    /// Formats the red, green and blue parts of a colour as three numbers from 0 to 1.
    /// </summary>
    internal static string FormatColor(Color2 color)
    {
        return FormatNumber(color.GetRed() / 255f) + " " + FormatNumber(color.GetGreen() / 255f) + " " + FormatNumber(color.GetBlue() / 255f);
    }

    internal static string FormatRectangle(RectangleF rectangle)
    {
        return "[" + FormatNumber(rectangle.Left) + " " + FormatNumber(rectangle.Top) + " " + FormatNumber(rectangle.Right) + " " + FormatNumber(rectangle.Bottom) + "]";
    }

    internal static string FormatMatrix(AffineMatrix2 matrix)
    {
        return FormatNumber(matrix.GetM11()) + " " + FormatNumber(matrix.GetM12()) + " " + FormatNumber(matrix.GetM21()) + " " + FormatNumber(matrix.GetM22()) + " " + FormatNumber(matrix.GetOffsetX()) + " " + FormatNumber(matrix.GetOffsetY());
    }

    /// <summary>
    /// Number of equal steps a translation is split into so that no step exceeds the largest
    /// number a reader accepts; 1 when it fits in one.
    /// </summary>
    internal static int GetTranslationSteps(float offsetX, float offsetY)
    {
        float largest = Math.Max(Math.Abs(offsetX), Math.Abs(offsetY));
        if (float.IsNaN(largest) || float.IsInfinity(largest))
            return 1;
        return Math.Max(1, (int)Math.Ceiling(largest / MaxTranslation));
    }
}
