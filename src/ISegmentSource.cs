/// <summary>
/// Returns an array of bbi segments taken from the given bxe source.
/// </summary>
internal interface ISegmentSource {
	bbi[] GetSegments(bxe source);
}
