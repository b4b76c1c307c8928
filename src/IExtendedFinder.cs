/// <summary>
/// Adds TryMatch over a run, and over a by-reference position with a limit.
/// </summary>
internal interface IExtendedFinder : IPositionFinder {
	bool TryMatch(GlyphRun run);
	bool TryMatch(GlyphRun run, ref int position, int limit);
}
