/*
 * Builds matrices that hold only the context's rotation, converted with AngleMath.ToDegrees,
 * applied either about the origin or about a given point.
 */
using System.Drawing;

internal sealed class ShapeFactory2
{
    public static AffineMatrix2 CreateShape(RenderContext context)
    {
        AffineMatrix2 matrix = new AffineMatrix2();
        matrix.Rotate((float)AngleMath.ToDegrees(context.GetRotation()));
        return matrix;
    }

    public static AffineMatrix2 CreateShapeAt(RenderContext context, PointF origin)
    {
        AffineMatrix2 matrix = new AffineMatrix2();
        matrix.RotateAt((float)AngleMath.ToDegrees(context.GetRotation()), origin);
        return matrix;
    }
}
