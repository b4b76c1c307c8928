/*
 * Scores a datum by reading two numeric fields from it, named when the instance is built, and
 * passing them as x and y to the injected range mapper, whose result is returned unchanged.
 */
using System;

internal sealed class BearingProvider : IScoreCalculator
{
    // Methods.

    public double Score(IMeasurer datum)
    {
        double x = NumericParser.ReadNumber(this.XFieldName(), datum);
        double y = NumericParser.ReadNumber(this.YFieldName(), datum);
        // X must be passed first: MapRange takes x then y.
        return this.rangeMapper.MapRange(x, y);
    }

    public string XFieldName()
    {
        return this.xFieldName;
    }

    public string YFieldName()
    {
        return this.yFieldName;
    }

    // Constructors.

    public BearingProvider(string[] itemIndices, IRangeMapper coordinatesCalculator)
    {
        // Element 0 is skipped, and elements 1 and 2 become the x and y field names, so an array
        // with fewer than three entries is rejected.
        if (itemIndices.Length < 3)
        {
            throw new ArgumentOutOfRangeException("itemIndices", "number of item indices = 2 expected");
        }
        this.xFieldName = itemIndices[1];
        this.yFieldName = itemIndices[2];
        this.rangeMapper = coordinatesCalculator;
    }

    // Fields.

    private IRangeMapper rangeMapper;
    private string xFieldName;
    private string yFieldName;
}
