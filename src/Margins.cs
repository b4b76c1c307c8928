/// <summary>
/// Holds seven integers: four edges and three gaps, each with a plain getter and setter that store
/// any value, negative included, without checks. The constructor sets all seven to zero through
/// their setters, so a fresh instance reads zero everywhere.
/// </summary>
internal sealed class Margins
{
	private int left;
	private int top;
	private int right;
	private int bottom;
	private int gapA;
	private int gapB;
	private int gapC;

	internal Margins()
	{
		SetLeft(0);
		SetTop(0);
		SetRight(0);
		SetBottom(0);
		SetGapA(0);
		SetGapB(0);
		SetGapC(0);
	}

	public int GetLeft()
	{
		return left;
	}

	public void SetLeft(int value)
	{
		left = value;
	}

	public int GetTop()
	{
		return top;
	}

	public void SetTop(int value)
	{
		top = value;
	}

	public int GetRight()
	{
		return right;
	}

	public void SetRight(int value)
	{
		right = value;
	}

	public int GetBottom()
	{
		return bottom;
	}

	public void SetBottom(int value)
	{
		bottom = value;
	}

	public int GetGapA()
	{
		return gapA;
	}

	public void SetGapA(int value)
	{
		gapA = value;
	}

	public int GetGapB()
	{
		return gapB;
	}

	public void SetGapB(int value)
	{
		gapB = value;
	}

	public int GetGapC()
	{
		return gapC;
	}

	public void SetGapC(int value)
	{
		gapC = value;
	}
}
