/// <summary>
/// Reads Type 1 charstrings: numbers are pushed onto the operand stack and each operator name is
/// handed to the context.
/// </summary>
internal sealed class Type1CharStringProcessor : ProcessorBase
{
    public Type1CharStringProcessor()
    {
    }

    /// <summary>
    /// Sets the receiver of the operator names.
    /// </summary>
    public void mwl(IGlyphCommand context)
    {
        SetContext(context);
    }

    /// <summary>
    /// Reads one charstring.
    /// </summary>
    public void haq(GlyphRange charString)
    {
        Accept(charString);
    }

    protected override Node CreateReader(GlyphRange range)
    {
        return new CharStringReader(range);
    }

    protected override void ProcessReader(Node node)
    {
        CharStringReader reader = (CharStringReader)node;
        if (reader.PeekTokenKind() == FieldKind.Operand)
        {
            resources.Push((double)reader.ReadNumber());
            return;
        }
        GetContext().Append(reader.ReadOperator());
    }
}
