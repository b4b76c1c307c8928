/// <summary>
/// Turns a sequence of points into two quadratic curve segments built through the visitor. Calls
/// must go Begin, then AddPoint for each point, then End: Begin allocates fresh buffers and raises
/// the building flag, End builds both curves and lowers it, and GetCurves returns them afterwards.
/// </summary>
sealed class CurveFitter
{
    private bool building;

    private CurveSegment2[] curves;

    private IVisitor visitor;

    private int pointIndex;

    private double[] firstYs;

    private double[] firstXs;

    private double[] secondYs;

    private double[] secondXs;

    private double originX;

    private double originY;

    public CurveFitter(IVisitor visitor)
    {
        building = false;
        this.visitor = visitor;
    }

    public bool IsBuilding()
    {
        return building;
    }

    public CurveSegment2[] GetCurves()
    {
        return curves;
    }

    public void Begin()
    {
        this.building = true;
        this.pointIndex = 0;
        this.curves = new CurveSegment2[2];
        this.firstYs = new double[3];
        this.firstXs = new double[3];
        this.secondYs = new double[3];
        this.secondXs = new double[3];
    }

    public void End()
    {
        this.curves[0] = CurveBuilder.CreateQuadratic(visitor, firstXs[0], firstYs[0], firstXs[1], firstYs[1], firstXs[2], firstYs[2]);
        this.curves[1] = CurveBuilder.CreateQuadratic(visitor, secondXs[0], secondYs[0], secondXs[1], secondYs[1], secondXs[2], secondYs[2]);
        this.building = false;
    }

    public void AddPoint(double x, double y)
    {
        double px = x;
        double py = y;

        // Position decides the slot: point 0 only sets the origin, point 1 is offset by it, e.g.
        // origin (10,5) plus (2,3) gives (12,8), points 2-3 finish the first curve, 4-6 fill the
        // second, and later points are counted but dropped.
        switch (pointIndex)
        {
        case 0:
            originX = px;
            originY = py;
            break;

        case 1:
            firstXs[pointIndex - 1] = px + originX;
            firstYs[pointIndex - 1] = py + originY;
            break;

        case 2:
        case 3:
            firstXs[pointIndex - 1] = px;
            firstYs[pointIndex - 1] = py;
            break;

        case 4:
        case 5:
        case 6:
            secondXs[pointIndex - 4] = px;
            secondYs[pointIndex - 4] = py;
            break;
        }

        pointIndex++;
    }
}
