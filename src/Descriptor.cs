/// <summary>
/// Describes an element by code, level, label and owning matrix.
/// </summary>
internal sealed class Descriptor
{
    private readonly short _Code;
    private readonly AffineMatrix2 _Owner;
    private readonly string _Label;
    private readonly short _Level;
    private readonly bool _IsHidden;

    /// <summary>
    /// Shorthand for the full constructor with isHidden set to false.
    /// </summary>
    public Descriptor(short code, AffineMatrix2 owner, short level, string label) : this(code, owner, level, label, false) { }

    /// <summary>
    /// Stores every argument as given without checks, so owner and label may be null. All fields
    /// are read-only, and the accessors return them unchanged for the life of the object.
    /// </summary>
    public Descriptor(short code, AffineMatrix2 owner, short level, string label, bool isHidden)
    {
        _Code = code;
        _Owner = owner;
        _Level = level;
        _Label = label;
        _IsHidden = isHidden;
    }

    public short Code() { return _Code; }

    public AffineMatrix2 Owner() { return _Owner; }

    public short Level() { return _Level; }

    public string Label() { return _Label; }

    public bool IsHidden() { return _IsHidden; }
}
