internal sealed partial class Placement
{
	/// <summary>
	/// These fields are set only by the constructor and read through getters, so a Placement never
	/// changes once built.
	/// </summary>
	private int row;
	private int column;
	private Placement.CellKind kind;

	public Placement(int row, int column, Placement.CellKind kind)
	{
		this.row = row;
		this.column = column;
		this.kind = kind;
	}

	public int GetRow()
	{
		return this.row;
	}

	public int GetColumn()
	{
		return this.column;
	}

	public Placement.CellKind GetKind()
	{
		return this.kind;
	}
}
