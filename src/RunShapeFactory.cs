/// <summary>
/// Tessellation returns the given element alone in a one-item array, ignoring the tolerance.
/// </summary>
sealed class RunShapeFactory : ShapeBuilder
{
    public RunShapeFactory(TileSplitter splitter)
        : base(splitter)
    {
    }

    public override ImageElementBase[] Tessellate(float tolerance, ImageElementBase element)
    {
        return new ImageElementBase[] { element };
    }
}
