internal sealed partial class Placement
{
	/// <summary>
	/// Kind of the cell a Placement stands for.
	/// </summary>
	internal enum CellKind
	{
	}
}
