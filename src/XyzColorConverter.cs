/// <summary>
/// Converts colours between device RGB and encoded XYZ using a 3x3 matrix and three per-channel
/// curves. Each colorant's X, Y and Z values fill one column of the matrix, with red at indexes 0,
/// 3 and 6. Forward conversion applies the curves, multiplies by the matrix and encodes the result.
/// Reverse conversion decodes, multiplies by the inverted matrix, clamps each value to 0 to 1 and
/// applies the inverse curves. BuildTransform must run before ConvertColor, a missing colorant tag
/// throws MissingTagException, and the values array is overwritten in place between PrepareInput
/// and FinishOutput.
/// </summary>
internal sealed class XyzColorConverter : ColorTransformBase
{
    private float[] matrix = new float[9];
    private InverseCurve[] curves = new InverseCurve[3];

    /// <summary>
    /// The profile's connection space must be XYZ. In the reverse direction the curves are
    /// inverted and the matrix is inverted in place, so BuildTransform must run exactly once per
    /// instance.
    /// </summary>
    public override void BuildTransform()
    {
        if (GetProfile().GetHeader().ConnectionSpace != ColorDataType.XyzData)
        {
            throw new ProcessingException2();
        }
        base.BuildTransform();
        LoadColorant(TagSignature.RedColorantTag, 0, 3, 6);
        LoadColorant(TagSignature.GreenColorantTag, 1, 4, 7);
        LoadColorant(TagSignature.BlueColorantTag, 2, 5, 8);
        if (IsForward())
        {
            curves[0] = this.ReadCurve(TagSignature.RedTRCTag);
            curves[1] = this.ReadCurve(TagSignature.GreenTRCTag);
            curves[2] = this.ReadCurve(TagSignature.BlueTRCTag);
        }
        else
        {
            curves[0] = ReadInverseCurve(TagSignature.RedTRCTag);
            curves[1] = ReadInverseCurve(TagSignature.GreenTRCTag);
            curves[2] = ReadInverseCurve(TagSignature.BlueTRCTag);
            if (!ColorMath.InvertMatrix3x3(matrix))
            {
                throw new SingularMatrixException();
            }
        }
        curves[0].Prepare();
        curves[1].Prepare();
        curves[2].Prepare();
    }

    private void LoadColorant(TagSignature signature, byte xIndex, byte yIndex, byte zIndex)
    {
        XyzTag tag = GetProfile().GetTag(signature) as XyzTag;
        if (tag == null)
        {
            throw new MissingTagException();
        }
        matrix[xIndex] = tag.GetValue().X;
        matrix[yIndex] = tag.GetValue().Y;
        matrix[zIndex] = tag.GetValue().Z;
    }

    public override void ConvertColor(float[] values)
    {
        PrepareInput(values);
        if (IsForward())
        {
            float red = curves[0].EvaluateY(values[0]);
            float green = curves[1].EvaluateY(values[1]);
            float blue = curves[2].EvaluateY(values[2]);
            values[0] = XyzEncoding.Encode(matrix[0] * red + matrix[1] * green + matrix[2] * blue);
            values[1] = XyzEncoding.Encode(matrix[3] * red + matrix[4] * green + matrix[5] * blue);
            values[2] = XyzEncoding.Encode(matrix[6] * red + matrix[7] * green + matrix[8] * blue);
        }
        else
        {
            float x = XyzEncoding.Decode(values[0]);
            float y = XyzEncoding.Decode(values[1]);
            float z = XyzEncoding.Decode(values[2]);
            values[0] = curves[0].EvaluateY(ColorMath.Clamp01(matrix[0] * x + matrix[1] * y + matrix[2] * z));
            values[1] = curves[1].EvaluateY(ColorMath.Clamp01(matrix[3] * x + matrix[4] * y + matrix[5] * z));
            values[2] = curves[2].EvaluateY(ColorMath.Clamp01(matrix[6] * x + matrix[7] * y + matrix[8] * z));
        }
        FinishOutput(values);
    }
}
