/// <summary>
/// Makes the curves that CurveFitter collects from the points of a flex hint.
/// </summary>
internal static class CurveBuilder
{
    /// <summary>
    /// A curve of the given processor through three points: two control points and the end point.
    /// </summary>
    public static CurveSegment2 CreateQuadratic(IVisitor owner, double x1, double y1, double x2, double y2,
        double x3, double y3)
    {
        return new CurveSegment2(owner, x1, y1, x2, y2, x3, y3);
    }
}
