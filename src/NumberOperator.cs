using System.Globalization;
using System.Text;

/// <summary>
/// Reads a number that stands on its own (after white space or a delimiter) and ends at the next
/// white space or delimiter, which is left for the parent.
/// </summary>
internal sealed class NumberOperator : IOperator
{
    private StringBuilder buffer;
    private double value;

    public NumberOperator(IOperator parent, byte[] buffer) : base(parent, buffer)
    {
    }

    public double GetValue()
    {
        return value;
    }

    public override void Reset()
    {
        buffer = new StringBuilder();
        value = 0;
        base.Reset();
    }

    /// <summary>
    /// A number starts with a digit, or with a sign or point followed by a digit, at a token start.
    /// The keyword is empty: the first byte belongs to the number.
    /// </summary>
    protected override byte[] ReadToken(int position, out int length)
    {
        length = 0;
        if (position > 0 && !IsTokenEnd(data[position - 1]))
        {
            return null;
        }
        int i = position;
        if (i < data.Length && (data[i] == 43 || data[i] == 45))
        {
            i++;
        }
        if (i < data.Length && data[i] == 46)
        {
            i++;
        }
        if (i < data.Length && data[i] >= 48 && data[i] <= 57)
        {
            return new byte[0];
        }
        return null;
    }

    protected override byte[] FindMatch(int index, out int position)
    {
        if (IsTokenEnd(data[index]))
        {
            position = index;
            return new byte[0];
        }
        position = -1;
        return null;
    }

    protected override void Accept(int index)
    {
        buffer.Append((char)data[index]);
        base.Accept(index);
    }

    protected override void Finish()
    {
        value = double.Parse(buffer.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
        base.Finish();
    }
}
