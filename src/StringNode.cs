/// <summary>
/// Writes a node backed by a new StringTable2 sized to the content length, writing the node first
/// and then the table. WriteParameters reads that table, so it needs WriteTo to have created it.
/// </summary>
internal sealed class StringNode : ContentNode2
{
	private StringTable2 strings;

	internal StringNode(DocumentContext3 context) : base(context)
	{
	}

	public override void WriteTo(ContentWriter writer)
	{
		this.strings = new StringTable2(this.GetDocumentContext());
		this.strings.SetCount((int) this.GetContent().Length);
		base.WriteTo(writer);
		this.strings.WriteTo(writer);
	}

	internal override void WriteParameters(ContentWriter writer)
	{
		writer.WriteEntry(StringTable.Lookup(-823310821), this.strings.GetReference());
	}

	internal override string GetKey()
	{
		return StringTable.Lookup(-823310840);
	}
}
