/// <summary>
/// Plain holder of a weight and an outline box in public fields.
/// </summary>
internal sealed class GlyphEntry2
{
	public double Weight;

	public BoundsBox Outline;

	public GlyphEntry2()
	{
	}
}
