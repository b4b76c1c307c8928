using System.Globalization;

/// <summary>
/// An indirect integer object, for a count that is known only once a stream has been filled.
/// </summary>
internal sealed class StringTable2 : FontComponent
{
    private int count;

    internal StringTable2(DocumentContext3 context) : base(context)
    {
    }

    internal void SetCount(int value)
    {
        count = value;
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.Write(count.ToString(CultureInfo.InvariantCulture));
        writer.EndObject();
    }
}
