/// <summary>
/// Hands out a content node on request; it takes no arguments.
/// </summary>
internal interface ISourceProvider {
	ContentNode GetSource();
}
