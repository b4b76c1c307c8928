/// <summary>
/// A function built from two sets of rows, forward and reverse, where each row holds value pairs
/// and each pair becomes one edge. Forward pairs become ControlEdge objects and reverse pairs
/// become StemEdge objects; for example, a row {0,1,2,3} yields edges (0,1) and (2,3). Contains and
/// Evaluate both scan the forward rows and then the reverse rows in order, treating every element
/// as a ControlEdge, and use the first edge whose Contains accepts the value. When no edge matches,
/// Evaluate returns its input unchanged.
/// </summary>
internal sealed class PiecewiseCurve : CurveFunction, OutlineElement
{
    private Item[] forwardSegments;
    private Item[] reverseSegments;

    public PiecewiseCurve(double[][] forward, double[][] reverse)
    {
        forwardSegments = new Item[forward.Length];
        reverseSegments = new Item[reverse.Length];
        for (int row = 0; row < forward.Length; row++)
        {
            forwardSegments[row] = new Item();
            for (int index = 0; index < forward[row].Length; index++)
            {
                forwardSegments[row].Add(new ControlEdge(forward[row][index], forward[row][++index]));
            }
        }
        for (int row = 0; row < reverse.Length; row++)
        {
            reverseSegments[row] = new Item();
            for (int index = 0; index < reverse[row].Length; index++)
            {
                reverseSegments[row].Add(new StemEdge(reverse[row][index], reverse[row][++index]));
            }
        }
    }

    public Item[] GetForwardSegments()
    {
        return forwardSegments;
    }

    public Item[] GetReverseSegments()
    {
        return reverseSegments;
    }

    public bool Contains(double value)
    {
        foreach (Item segments in forwardSegments)
        {
            foreach (OutlineElement element in segments)
            {
                if (((ControlEdge)element).Contains(value))
                {
                    return true;
                }
            }
        }
        foreach (Item segments in reverseSegments)
        {
            foreach (OutlineElement element in segments)
            {
                if (((ControlEdge)element).Contains(value))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public double Evaluate(double value)
    {
        foreach (Item segments in forwardSegments)
        {
            foreach (ControlEdge edge in segments)
            {
                if (edge.Contains(value))
                {
                    return edge.Evaluate(value);
                }
            }
        }
        foreach (Item segments in reverseSegments)
        {
            foreach (ControlEdge edge in segments)
            {
                if (edge.Contains(value))
                {
                    return edge.Evaluate(value);
                }
            }
        }
        return value;
    }
}
