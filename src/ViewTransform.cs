/// <summary>
/// Where a shape stands on the page once the transforms of the shapes it is nested in are
/// applied. A shape's box is given by an offset and a size in its parent's coordinates, and is
/// mirrored and then rotated clockwise about its centre. A new one is the page itself: every
/// matrix is the identity.
/// </summary>
internal sealed class ViewTransform
{
    /// <summary>
    /// The box's own coordinates to the page, without the box's own rotation and mirroring.
    /// </summary>
    private readonly AffineMatrix2 placement;

    /// <summary>
    /// The box's own coordinates to the page, with the box's rotation and mirroring.
    /// </summary>
    private readonly AffineMatrix2 matrix;

    /// <summary>
    /// The coordinates the shapes nested in this one are given in, to the page.
    /// </summary>
    private readonly AffineMatrix2 childSpace;

    public ViewTransform()
        : this(new AffineMatrix2(), new AffineMatrix2(), new AffineMatrix2())
    {
    }

    private ViewTransform(AffineMatrix2 placement, AffineMatrix2 matrix, AffineMatrix2 childSpace)
    {
        this.placement = placement;
        this.matrix = matrix;
        this.childSpace = childSpace;
    }

    /// <summary>
    /// The transform of a shape nested in this one, whose box the writer gives in this one's
    /// child coordinates. A group's writer (an ElementBuilder) also maps the coordinates of its
    /// own children onto its box.
    /// </summary>
    public ViewTransform Derive(ElementWriter writer)
    {
        float width = (float)writer.GetExtentX();
        float height = (float)writer.GetExtentY();

        AffineMatrix2 boxPlacement = childSpace.Clone();
        boxPlacement.Translate((float)writer.GetOffsetX(), (float)writer.GetOffsetY());

        // Prepended steps reach a point in reverse order: moved so the centre is the origin,
        // mirrored, rotated, moved back, then placed.
        AffineMatrix2 boxMatrix = boxPlacement.Clone();
        boxMatrix.Translate(width / 2f, height / 2f);
        if (writer.GetAngle() != null)
        {
            boxMatrix.Rotate((float)UnitConverter.SixtyThousandthsToDegrees(writer.GetAngle().GetSixtyThousandths()));
        }
        boxMatrix.Scale(writer.GetFlipHorizontal() ? -1f : 1f, writer.GetFlipVertical() ? -1f : 1f);
        boxMatrix.Translate(-width / 2f, -height / 2f);

        AffineMatrix2 boxChildSpace = boxMatrix.Clone();
        ElementBuilder group = writer as ElementBuilder;
        if (group != null)
        {
            // The children's rectangle is stretched over the box; an empty side keeps its scale.
            float childWidth = (float)group.GetChildExtentX();
            float childHeight = (float)group.GetChildExtentY();
            boxChildSpace.Scale(childWidth != 0f ? width / childWidth : 1f, childHeight != 0f ? height / childHeight : 1f);
            boxChildSpace.Translate(-(float)group.GetChildOffsetX(), -(float)group.GetChildOffsetY());
        }

        return new ViewTransform(boxPlacement, boxMatrix, boxChildSpace);
    }

    /// <summary>
    /// The box's own coordinates to the page, with every rotation and mirroring on the way.
    /// </summary>
    public AffineMatrix2 BuildMatrix()
    {
        return matrix.Clone();
    }

    /// <summary>
    /// The box's own coordinates to the page as if the box itself were neither rotated nor
    /// mirrored: the offset in the parent's coordinates. At the top level this is a plain
    /// translation.
    /// </summary>
    public AffineMatrix2 ComputeTranslation()
    {
        return placement.Clone();
    }
}
