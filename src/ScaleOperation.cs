/// <summary>
/// Abstract adjustment applied to a StrokeStyle, which subclasses can duplicate through Copy.
/// </summary>
internal abstract class ScaleOperation
{
	public abstract void Apply(StrokeStyle stroke);

	public abstract ScaleOperation Copy();
}
