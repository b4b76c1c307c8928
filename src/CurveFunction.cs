/// <summary>
/// A mapping of coordinates that applies only to the values it covers.
/// </summary>
internal interface CurveFunction
{
    bool Contains(double value);
    double Evaluate(double value);
}
