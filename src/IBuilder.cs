/// <summary>
/// Builds and returns an ExtraFontTables result from a call without arguments.
/// </summary>
internal interface IBuilder {
	ExtraFontTables Build();
}
