/// <summary>
/// The inverse of a rising curve: for a y it finds the x at which the source curve reaches it.
/// </summary>
internal sealed class InvertedCurve : InverseCurve
{
    private readonly InverseCurve source;

    public InvertedCurve(InverseCurve source)
    {
        this.source = source;
    }

    public override float EvaluateY(float x)
    {
        return source.Solve(x);
    }

    public override bool IsMonotonic()
    {
        return source.IsMonotonic();
    }

    public override void Prepare()
    {
        source.Prepare();
    }
}
