/// <summary>
/// Tries to find a match in a run; the position is passed by reference.
/// </summary>
internal interface IPositionFinder {
	bool TryFind(GlyphRun run, ref int position);
}
