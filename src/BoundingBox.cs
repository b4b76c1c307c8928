/// <summary>
/// Where the current shape's box is drawn: the matrix from the box's own coordinates to the page
/// with its rotation and mirroring, and the placement of the box without them.
/// </summary>
internal sealed class BoundingBox
{
    private readonly AffineMatrix2 matrix;
    private readonly AffineMatrix2 translation;

    public BoundingBox(AffineMatrix2 matrix, AffineMatrix2 translation)
    {
        this.matrix = matrix;
        this.translation = translation;
    }
}
