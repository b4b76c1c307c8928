using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Gathers the ASCII bytes seen while parsing. GetText returns null after Reset until Finish
/// runs.
/// </summary>
internal sealed class AsciiTextWriter2 : ReadCheckedBase
{
    private string text;
    private StringBuilder builder;

    public AsciiTextWriter2(DataBlock block, ReadCheckedBase parent) : base(block, parent)
    {
        endMarkers = new byte[][] { Encoding.ASCII.GetBytes(StringTable.Lookup(-823272728)) };
        startKeywords = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823274112)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263778)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263786))
        };
        SetOperators(new IOperator[0]);
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override void Reset()
    {
        text = null;
        // The builder is created only here, so Reset must run before the first Accept.
        builder = new StringBuilder();
        base.Reset();
    }

    protected override void Accept(int index)
    {
        // Each byte is decoded on its own; bytes above 127 become '?' under ASCII decoding.
        builder.Append(Encoding.ASCII.GetString(new byte[] { data[index] }));
        base.Accept(index);
    }

    public override void WriteObject(object value)
    {
        base.WriteObject(value);
    }

    protected override void Finish()
    {
        text = builder.ToString();
        base.Finish();
    }
}
