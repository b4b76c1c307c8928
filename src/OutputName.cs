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
        writer.cin(this);
        writer.nna();
        writer.nmx("/Type", "/Annot", false);
        writer.nmx("/Subtype", "/Widget", false);
        writer.nmx("/FT", "/Sig", false);
        writer.nmx("/T", name, true);
        writer.nmz("/Rect", "[0 0 0 0]");
        writer.nmx("/F", 132);
        writer.nmz("/P", pageNumber.ToString(CultureInfo.InvariantCulture) + " 0 R");
        writer.nnb();
        writer.pjn();
    }
}
