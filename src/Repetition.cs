/*
 * Holds an amount with two byte factors that default to 1. ToString writes the form
 * "(left:right)amount", dropping the parts that are 1, and Parse reads the same form back.
 */
using System.Text;

internal sealed class Repetition
{
    private int amount;

    public Repetition(byte leftFactor, byte rightFactor, int amount) : this(leftFactor, amount)
    {
        this.rightFactor = rightFactor;
    }

    public Repetition(byte leftFactor, int amount) : this(amount)
    {
        this.leftFactor = leftFactor;
    }

    /// <summary>
    /// Field initializers run before any constructor body, so both factors are 1 unless a
    /// constructor overwrites them.
    /// </summary>
    private byte leftFactor = 1;
    private byte rightFactor = 1;

    public Repetition(int amount)
    {
        this.amount = amount;
    }

    public byte GetLeftFactor()
    {
        return leftFactor;
    }

    public byte GetRightFactor()
    {
        return rightFactor;
    }

    public int GetAmount()
    {
        return amount;
    }

    /// <summary>
    /// For example, factors (1,1) with amount 5 give "5", (3,1) give "(3)5", (1,2) give "(1:2)5"
    /// and (3,2) give "(3:2)5". A factor of 0 counts as not above 1, so it is left out.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        bool hasLeft = leftFactor > 1;
        bool hasRight = rightFactor > 1;
        bool hasFactors = hasLeft | hasRight;
        if (hasFactors)
        {
            builder.Append('(').Append(leftFactor);
        }
        if (hasRight)
        {
            builder.Append(':').Append(rightFactor);
        }
        if (hasFactors)
        {
            builder.Append(')');
        }
        builder.Append(amount);
        return builder.ToString();
    }

    public Repetition Copy()
    {
        return new Repetition(leftFactor, rightFactor, amount);
    }

    /// <summary>
    /// Null or empty text gives null. Text without the marker string from the table is parsed whole
    /// as the amount. Otherwise the part between the first '(' and the first ')' is split on ':'
    /// and each factor is cast to byte, and the trimmed text after ')' is the amount. For example,
    /// "(3:2)5" gives left 3, right 2 and amount 5.
    /// </summary>
    internal static Repetition Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        if (!text.Contains(StringTable.Lookup(-823263761)))
        {
            return new Repetition(DashArrayFormatter.ParseInt(text));
        }
        int open = text.IndexOf('(');
        int close = text.IndexOf(')');
        string[] parts = text.Substring(open + 1, close - open - 1).Split(new char[] { ':' });
        byte left = 1;
        byte right = 1;
        if (parts.Length != 0)
        {
            left = (byte)DashArrayFormatter.ParseInt(parts[0]);
        }
        if (parts.Length > 1)
        {
            right = (byte)DashArrayFormatter.ParseInt(parts[1]);
        }
        return new Repetition(left, right, DashArrayFormatter.ParseInt(text.Substring(close + 1).Trim()));
    }
}
