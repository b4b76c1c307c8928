/// <summary>
/// Runs one layout pass over a RunContainer and returns nothing.
/// </summary>
internal interface ILayoutPass {
	void Layout(RunContainer container);
}
