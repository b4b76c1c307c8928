using System.Collections.Generic;

internal sealed class PathRecord : GeometryBase
{
    private int pointCount;

    private List<Segment2> segments = new List<Segment2>();
    private List<ushort> indices = new List<ushort>();

    /// <summary>
    /// Gets the point count.
    /// </summary>
    public int PointCount()
    {
        return this.pointCount;
    }

    /// <summary>
    /// Gets the segment count.
    /// </summary>
    public int SegmentCount()
    {
        return this.segments.Count;
    }

    /// <summary>
    /// Gets the segment at the specified index.
    /// </summary>
    public Segment2 GetSegment(int index)
    {
        return segments[index];
    }

    /// <summary>
    /// Gets the index count.
    /// </summary>
    public int IndexCount()
    {
        return this.indices.Count;
    }

    /// <summary>
    /// Gets the index value at the specified position.
    /// </summary>
    public ushort GetIndex(int index)
    {
        return this.indices[index];
    }

    /// <summary>
    /// Gets the index values as an array.
    /// </summary>
    public ushort[] GetIndices()
    {
        return this.indices.ToArray();
    }

    /// <summary>
    /// Fills the record instance with the data from specified stream.
    /// </summary>
    /// <param name="reader">An opened stream to get record data from.</param>
    internal override void ReadBody(BinaryInput reader)
    {
        // Positions the reader at this record before any field is read.
        reader.crv(offset);
        pointCount = reader.pli();
        var numPairs = reader.pli();
        // Stores pointCount - 1 index values. A count of 0 or 1 reads none.
        for (int i = 0; i < this.pointCount - 1; i++)
        {
            indices.Add(reader.pli());
        }

        // Each pair holds a first and a last index and becomes one segment.
        for (int i = 0; i < numPairs; i++)
        {
            var firstRowIndex = reader.pli();
            var lastRowIndex = reader.pli();
            this.segments.Add(new Segment2(firstRowIndex, lastRowIndex));
        }

        // Processes the segments against the point count only after every pair has been read.
        GeometryBase.EnsureWithinLimit(this.segments, pointCount);
    }
}
