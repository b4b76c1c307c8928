/*
 * Pairs a GlyphPath with a PointF position, both of which can be read and replaced.
 */
using System.Drawing;

internal sealed class PathAnchor
{
    private GlyphPath path;

    /// <summary>
    /// PointF is a struct, so GetPosition and SetPosition copy it. Changing a returned point
    /// doesn't move the anchor.
    /// </summary>
    private PointF position;

    #region Constructors and Destructors
    internal PathAnchor(GlyphPath path, PointF position)
    {
        this.path = path;
        this.position = position;
    }
    #endregion

    #region Methods
    internal GlyphPath GetPath()
    {
        return this.path;
    }

    internal void SetPath(GlyphPath value)
    {
        this.path = value;
    }

    internal PointF GetPosition()
    {
        return this.position;
    }

    internal void SetPosition(PointF value)
    {
        this.position = value;
    }
    #endregion
}
