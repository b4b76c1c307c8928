/// <summary>
/// The glyph tables of a compact font: the charstrings index, the font dictionary selector and
/// the charset.
/// </summary>
internal sealed class CharStringIndex
{
    private readonly RowData charStrings = new RowData();
    private readonly TableSink selector = new TableSink();
    private readonly CffCharset charset = new CffCharset();
    private readonly RowData globalSubrs = new RowData();

    public CharStringIndex()
    {
    }

    /// <summary>
    /// The charstrings index: one charstring per glyph.
    /// </summary>
    public RowData GetCharStrings()
    {
        return charStrings;
    }

    /// <summary>
    /// The font dictionary selector.
    /// </summary>
    public TableSink GetFdSelect()
    {
        return selector;
    }

    public CffCharset GetCharset()
    {
        return charset;
    }

    /// <summary>
    /// The global subroutines, shared by the charstrings of every font dictionary.
    /// </summary>
    public RowData GetGlobalSubrs()
    {
        return globalSubrs;
    }
}
