/*
 * Collects bytes accepted through the ReadCheckedBase machinery into a string, one byte at a time.
 * The constructor fills the inherited endMarkers and startKeywords with ASCII-encoded StringTable
 * entries and installs no operators. Reset starts a fresh buffer, each Accept call appends the
 * byte at its index in data, and Finish publishes the buffer so GetText can return it.
 */
using System.Text;

internal sealed class AsciiTextWriter : ReadCheckedBase
{
    #region Constructors and Destructors
    public AsciiTextWriter(DataBlock a, ReadCheckedBase b) : base(a, b)
    {
        endMarkers = new[]
        {
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823288717)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823272908))
        };
        startKeywords = new[]
        {
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823274112)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263778)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263786))
        };
        this.SetOperators(new IOperator[0]);
    }
    #endregion

    #region Properties
    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }
    #endregion

    #region Methods
    public override void Reset()
    {
        text = null;
        buffer = new StringBuilder();
        base.Reset();
    }

    /// <summary>
    /// Each byte is decoded on its own through Encoding.ASCII, so a byte above 127 becomes '?'. The
    /// buffer is created in Reset, so Reset must have run before the first Accept.
    /// </summary>
    protected override void Accept(int a)
    {
        buffer.Append(Encoding.ASCII.GetString(new[]
        {data[a]}));
        base.Accept(a);
    }

    public override void WriteObject(object a)
    {
        base.WriteObject(a);
    }

    protected override void Finish()
    {
        text = buffer.ToString();
        base.Finish();
    }
    #endregion

    #region Fields
    private string text;

    private StringBuilder buffer;
    #endregion
}
