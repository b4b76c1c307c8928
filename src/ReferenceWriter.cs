/// <summary>
/// Writes a token, then a dictionary of three entries: two fixed key/value pairs from the string
/// table and one entry carrying the reference string from construction, passed with a true flag.
/// </summary>
internal sealed class ReferenceWriter : Exporter {
	private readonly string reference;
	public ReferenceWriter(string a) {
		this.reference = a;
	}

	public override void Write(NumberFormatter a) {
		a.WriteToken(StringTable.Lookup(-823297358));
		a.BeginDictionary();
		a.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823297191));
		a.WriteEntry(StringTable.Lookup(-823297201), StringTable.Lookup(-823297210));
		a.WriteEntry(StringTable.Lookup(-823297210), this.reference, true);
		a.EndDictionary();
	}
}
