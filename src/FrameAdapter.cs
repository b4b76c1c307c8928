/// <summary>
/// A frame keeps its fixed height and its layers together, so it is not cut: it goes whole to the
/// next container.
/// </summary>
internal sealed class FrameAdapter : ShapeBuilder
{
    public FrameAdapter(TileSplitter splitter) : base(splitter)
    {
    }

    public override ImageElementBase[] Tessellate(float available, ImageElementBase frame)
    {
        return new ImageElementBase[] { frame };
    }
}
