using System;

/// <summary>
/// A group of scene nodes drawn with a common transform, clip path and opacity, optionally marked
/// as a link area (lhe).
/// </summary>
[Serializable]
internal sealed class AppearanceStream : ShapeContainer
{
    private AffineMatrix2 transform;
    private GlyphPath clipPath;
    private ClipRegion link;
    private float opacity = 1f;

    public AppearanceStream()
    {
    }

    public AffineMatrix2 GetTransform()
    {
        return transform;
    }

    public void SetTransform(AffineMatrix2 value)
    {
        transform = value;
    }

    /// <summary>
    /// The clip path, in the group's own coordinates; null draws unclipped.
    /// </summary>
    public GlyphPath GetClipPath()
    {
        return clipPath;
    }

    public void SetClipPath(GlyphPath value)
    {
        clipPath = value;
    }

    public ClipRegion GetLink()
    {
        return link;
    }

    public void SetLink(ClipRegion value)
    {
        link = value;
    }

    /// <summary>
    /// 1 is opaque, 0 invisible; it multiplies into the opacity of every child.
    /// </summary>
    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float value)
    {
        opacity = value;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
        base.Render(visitor);
        visitor.Leave(this);
    }
}
