/*
 * Turns every TextRun in a container into a flat list of segments, ignoring runs of any other
 * type. Each run is laid out by a pass from the shared context. Each of its steps joins the
 * current last segment while that segment accepts it; otherwise a new segment is started. The list
 * is rebuilt on each BuildSegments call. It is shared across runs, so one run can continue the
 * previous run's last segment.
 */
using System;
using System.Collections.Generic;

internal sealed class SegmentListBuilder : SubtableBuilderBase
{
    private readonly BuildContext context;
    private List<SegmentNode> segments;

    public SegmentListBuilder(BuildContext context)
    {
        this.context = context;
    }

    public List<SegmentNode> BuildSegments(RunContainer container)
    {
        this.segments = new List<SegmentNode>();
        foreach (ILayoutPass runObj in container.GetRuns())
        {
            TextRun group = runObj as TextRun;
            if (group != null)
            {
                this.ProcessRun(group);
            }
        }
        return this.segments;
    }

    private void ProcessRun(TextRun run)
    {
        ActiveSegment blockToDrawOn = null;
        if (this.segments.Count > 0)
        {
            // Continues the last segment left by earlier runs, instead of always starting a new
            // one.
            blockToDrawOn = (ActiveSegment)(object)this.segments[this.segments.Count - 1];
        }
        LayoutPass output = this.context.GetLayoutPass();
        output.LayoutRun(run);
        foreach (LayoutStep layer in output.GetSteps())
        {
            if (NeedsNewSegment(layer, blockToDrawOn))
            {
                blockToDrawOn = this.StartSegment(layer);
            }
            blockToDrawOn.AddStep(layer);
        }
    }

    /// <summary>
    /// No segment means a new one is needed. A Space segment accepts only Leading steps, and a Text
    /// segment accepts only Constant steps. Segments of other kinds accept any step. For example,
    /// an Owner step after a Text segment starts a new segment.
    /// </summary>
    private static bool NeedsNewSegment(LayoutStep step, ActiveSegment segment)
    {
        if (segment == null)
        {
            return true;
        }
        if (segment.GetKind() == OwnerKind.Space && step.GetKind() != StepKind.Leading)
        {
            return true;
        }
        if (segment.GetKind() == OwnerKind.Text && step.GetKind() != StepKind.Constant)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Leading steps get a LeadingSegment, Constant and Owner steps both get a ConstantOwnerSource,
    /// and any other kind throws.
    /// </summary>
    private ActiveSegment StartSegment(LayoutStep step)
    {
        StepKind kind = step.GetKind();
        ActiveSegment block;
        switch (kind)
        {
            case StepKind.Leading:
                block = new LeadingSegment(this.context);
                break;
            case StepKind.Constant:
                block = new ConstantOwnerSource(this.context);
                break;
            case StepKind.Owner:
                block = new ConstantOwnerSource(this.context);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        // Appended at once, so it becomes the last segment that later steps and runs continue.
        this.segments.Add((SegmentNode)(object)block);
        return block;
    }
}
