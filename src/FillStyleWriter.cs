using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Writes the fill styles of a shape record: a one-byte count and one fill, solid or linear
/// gradient. A linear gradient's matrix maps the format's gradient square, 32768 units wide and
/// centred on the origin, onto the gradient axis.
/// </summary>
internal sealed class FillStyleWriter : ContentWriter2
{
    private const float GradientSquare = 32768f;

    public FillStyleWriter(PackageContext context) : base(context)
    {
    }

    /// <summary>
    /// Writes a fill style array holding the one brush.
    /// </summary>
    public void WriteFillStyles(FontSource2 brush)
    {
        Output().Write(1);
        WriteFillStyle(brush);
    }

    /// <summary>
    /// Writes one fill: kind 0 and the colour for a solid brush, kind 16, the matrix and the stops
    /// for a linear gradient. Other brush kinds have no fill of this format.
    /// </summary>
    public void WriteFillStyle(FontSource2 brush)
    {
        switch (brush.GetFont())
        {
            case BrushType.Solid:
                Output().Write(0x00);
                Output().WriteValue(((BrushSource)brush).GetColor());
                return;
            case BrushType.LinearGradient:
                LinearGradientShading gradient = (LinearGradientShading)brush;
                Output().Write(0x10);
                WriteMatrix(GetGradientMatrix(gradient));
                new ShapeWriter(Context()).WriteShapeData(gradient);
                return;
            default:
                throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The axis runs between the start and end points; without them it crosses the bounds through
    /// their centre at the gradient angle and spans the bounds' extent along that angle. The brush
    /// transform is applied after.
    /// </summary>
    private static AffineMatrix2 GetGradientMatrix(LinearGradientShading gradient)
    {
        PointF start = gradient.GetStartPoint();
        PointF end = gradient.GetEndPoint();
        if (start.IsEmpty && end.IsEmpty)
        {
            RectangleF bounds = gradient.GetBounds();
            double angle = gradient.GetGradientVariation() * Math.PI / 180.0;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            if (gradient.IsAngleScalable())
            {
                // A scalable angle is measured in the bounds' proportions.
                angle = Math.Atan2(sin * bounds.Height, cos * bounds.Width);
                cos = Math.Cos(angle);
                sin = Math.Sin(angle);
            }
            double half = (bounds.Width * Math.Abs(cos) + bounds.Height * Math.Abs(sin)) / 2.0;
            float centerX = bounds.X + bounds.Width / 2f;
            float centerY = bounds.Y + bounds.Height / 2f;
            start = new PointF((float)(centerX - cos * half), (float)(centerY - sin * half));
            end = new PointF((float)(centerX + cos * half), (float)(centerY + sin * half));
        }
        float dx = (end.X - start.X) / GradientSquare;
        float dy = (end.Y - start.Y) / GradientSquare;
        AffineMatrix2 matrix = new AffineMatrix2(dx, dy, -dy, dx, (start.X + end.X) / 2f, (start.Y + end.Y) / 2f);
        if (gradient.GetTransform() != null)
        {
            matrix.MultiplyWithOrder(gradient.GetTransform(), MatrixOrder.Append);
        }
        return matrix;
    }

    /// <summary>
    /// Writes a matrix record: scale and rotation as 16.16 fixed-point fields, each pair only when
    /// it differs from the identity, then the translation rounded to whole units.
    /// </summary>
    internal void WriteMatrix(AffineMatrix2 matrix)
    {
        int scaleX = ToFixed(matrix.GetM11());
        int scaleY = ToFixed(matrix.GetM22());
        int rotate0 = ToFixed(matrix.GetM12());
        int rotate1 = ToFixed(matrix.GetM21());
        bool hasScale = scaleX != 0x10000 || scaleY != 0x10000;
        Output().WriteValue(hasScale ? 1 : 0, 1, false);
        if (hasScale)
        {
            WriteFieldPair(scaleX, scaleY);
        }
        bool hasRotate = rotate0 != 0 || rotate1 != 0;
        Output().WriteValue(hasRotate ? 1 : 0, 1, false);
        if (hasRotate)
        {
            WriteFieldPair(rotate0, rotate1);
        }
        WriteFieldPair(ImageStreamHelper.RoundToInt(matrix.GetOffsetX()), ImageStreamHelper.RoundToInt(matrix.GetOffsetY()));
        Output().Align();
    }

    private void WriteFieldPair(int first, int second)
    {
        int bitCount = Math.Max(ChunkStreamWriter.SignedBitCount(first), ChunkStreamWriter.SignedBitCount(second));
        Output().WriteValue(bitCount, 5, false);
        Output().WriteValue(first, bitCount, true);
        Output().WriteValue(second, bitCount, true);
    }

    private static int ToFixed(float value)
    {
        return ImageStreamHelper.RoundToInt(value * 65536.0);
    }
}
