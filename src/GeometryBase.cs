/*
 * Abstract record base that sets its end offset from a start and length before reading its body,
 * and rejects segment lists whose sequence indexes reach a limit.
 */
using System.Collections.Generic;

internal abstract class GeometryBase : BinaryRecord
{
    internal GeometryBase() : base(0L)
    {
    }

    internal void SetExtent(long start, long length, BinaryInput input)
    {
        if (length == 0L)
        {
            throw new InvalidTableException(StringTable.Lookup(-823278985));
        }
        // The end position is stored: start 100, length 20 gives 120.
        this.offset = (uint)(start + length);
        this.ReadBody(input);
    }

    internal static void EnsureWithinLimit(List<Segment2> segments, int limit)
    {
        foreach (Segment2 segment in segments)
        {
            // With limit 4, indexes 0 to 3 pass and 4 throws.
            if (segment.GetSequenceIndex() > limit - 1)
            {
                throw new InvalidTableException(StringTable.Lookup(-823276701));
            }
        }
    }
}
