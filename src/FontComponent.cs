using System.Globalization;

/// <summary>
/// Base of every indirect PDF object of a document: it takes the next object number from the
/// document context on construction.
/// </summary>
internal abstract class FontComponent
{
    private readonly DocumentContext3 context;
    private readonly int number;

    protected FontComponent(DocumentContext3 context)
    {
        this.context = context;
        number = context.AllocateNumber();
    }

    /// <summary>
    /// The document context the object belongs to.
    /// </summary>
    protected DocumentContext3 SettingsProvider
    {
        get { return context; }
    }

    internal DocumentContext3 GetDocumentContext()
    {
        return context;
    }

    /// <summary>
    /// The object number.
    /// </summary>
    internal int GetObjectNumber()
    {
        return number;
    }

    /// <summary>
    /// An indirect reference to the object.
    /// </summary>
    internal string GetReference()
    {
        return number.ToString(CultureInfo.InvariantCulture) + " 0 R";
    }

    internal virtual PdfObjectKind GetCategory()
    {
        return PdfObjectKind.Object;
    }

    /// <summary>
    /// A comment line naming the object's kind, written ahead of some objects.
    /// </summary>
    internal string GetElementName()
    {
        return "%" + GetCategory().ToString();
    }

    /// <summary>
    /// Subset tag of six capital letters made from the object number.
    /// </summary>
    protected virtual string GetSubsetPrefix()
    {
        char[] tag = new char[6];
        int value = number;
        for (int i = 5; i >= 0; i--)
        {
            tag[i] = (char)('A' + value % 26);
            value /= 26;
        }
        return new string(tag);
    }

    internal string izx
    {
        get { return GetSubsetPrefix(); }
    }

    /// <summary>
    /// Writes the object, and the objects it alone refers to, to the file.
    /// </summary>
    public abstract void WriteTo(ContentWriter writer);
}
