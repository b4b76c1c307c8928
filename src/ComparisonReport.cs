/// <summary>
/// Builds a text block comparing two Color2 values: each one's hub, huc and hud results go side by
/// side into three rows that share one row format and are separated by table strings. The rows are
/// then wrapped in table markers and an outer pair of strings.
/// </summary>
internal sealed class ComparisonReport : Report {
	private Color2 first;
	private Color2 second;
	public ComparisonReport() : base() {
	}

	public ComparisonReport(Color2 a, Color2 b) : base() {
		this.first = a;
		this.second = b;
	}

	public string BuildReport() {
		string rowFormat = StringTable.Lookup(-823307603);
		string rows = StringTable.Lookup(-823307446);
		rows += string.Format(rowFormat, new object[]{ this.first.hub(), this.second.hub()});
		rows += StringTable.Lookup(-823307397);
		rows += string.Format(rowFormat, new object[]{ this.first.huc(), this.second.huc()});
		rows += StringTable.Lookup(-823307413);
		rows += string.Format(rowFormat, new object[]{ this.first.hud(), this.second.hud()});
		string table = StringTable.Lookup(-823307489) + rows + StringTable.Lookup(-823307487);
		return StringTable.Lookup(-823307311) + table + StringTable.Lookup(-823307365);
	}
}
