using System.Collections.Generic;

/// <summary>
/// Cuts the runs of a paragraph into the segments that lines are made of.
/// </summary>
internal interface SubtableBuilderBase
{
    List<SegmentNode> BuildSegments(RunContainer container);
}
