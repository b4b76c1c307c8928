using System.Globalization;

/// <summary>
/// A signature field of the form, not yet signed: an invisible widget whose value a signer fills
/// in later.
/// </summary>
internal sealed class OutputName : FontComponent
{
    private readonly string name;
    private readonly int pageNumber;

    internal OutputName(DocumentContext3 context, string name, int pageNumber) : base(context)
    {
        this.name = name;
        this.pageNumber = pageNumber;
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/Annot", false);
        writer.WriteEntry("/Subtype", "/Widget", false);
        writer.WriteEntry("/FT", "/Sig", false);
        writer.WriteEntry("/T", name, true);
        writer.WriteEntry("/Rect", "[0 0 0 0]");
        writer.WriteIntEntry("/F", 132);
        writer.WriteEntry("/P", pageNumber.ToString(CultureInfo.InvariantCulture) + " 0 R");
        writer.EndDictionary();
        writer.EndObject();
    }
}
