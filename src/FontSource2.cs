/// <summary>
/// Pairs a BrushType with a scale that starts at 1. CreateDefault returns a BrushSource built from
/// black.
/// </summary>
internal class FontSource2
{
	private readonly BrushType font;

	private float scale;

	protected FontSource2(BrushType font)
	{
		this.font = font;
		this.scale = 1f;
	}

	public static FontSource2 CreateDefault()
	{
		return new BrushSource(Color2.Black);
	}

	public BrushType GetFont()
	{
		return this.font;
	}

	public float GetScale()
	{
		return this.scale;
	}

	public void SetScale(float scale)
	{
		this.scale = scale;
	}
}
