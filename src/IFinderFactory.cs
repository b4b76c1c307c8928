/// <summary>
/// Creates an IExtendedFinder from a layout state and an index.
/// </summary>
internal interface IFinderFactory {
	IExtendedFinder CreateFinder(LayoutState state, int index);
}
