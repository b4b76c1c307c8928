using System.Drawing.Drawing2D;

/// <summary>
/// Converts between the scene's AffineMatrix2 and GDI+ Matrix. A null scene matrix gives identity.
/// </summary>
internal static class MatrixConverter
{
    public static Matrix Convert(AffineMatrix2 matrix)
    {
        if (matrix == null)
        {
            return new Matrix();
        }
        return new Matrix(matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
    }

    public static AffineMatrix2 Convert(Matrix matrix)
    {
        float[] e = matrix.Elements;
        return new AffineMatrix2(e[0], e[1], e[2], e[3], e[4], e[5]);
    }
}
