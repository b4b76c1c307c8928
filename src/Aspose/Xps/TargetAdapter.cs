/*
 * Wraps an IRenderTarget as a render node and forwards color resolution, assignment and cloning to
 * it, creating a DefaultTarget lazily whenever none is set.
 */
namespace Aspose.Xps
{
    internal sealed class TargetAdapter : RenderNodeBase
    {
        private IRenderTarget target;
        public TargetAdapter()
        {
        }
        public TargetAdapter(IRenderTarget target)
        {
            this.target = target;
        }
        public override FontSource2 GetDefault(RenderContext context)
        {
            // Wraps the color resolved for this context in a BrushSource.
            return new BrushSource(ResolveFor(context));
        }
        public override void ApplyTo(IRenderTarget source)
        {
            GetTarget().Assign(source);
        }
        public override RenderNodeBase Clone()
        {
            TargetAdapter copy = new TargetAdapter();
            copy.SetTarget(GetTarget().Clone());
            return copy;
        }
        public override Color2 ResolveFor(RenderContext context)
        {
            // The color depends on the context's bounds and transform, passed straight to the
            // target.
            return GetTarget().GetColor(context.GetBounds(), context.GetTransform());
        }
        /// <summary>
        /// Never returns null: a missing target, including one cleared with SetTarget(null), is
        /// replaced by a new DefaultTarget on the next call.
        /// </summary>
        public IRenderTarget GetTarget()
        {
            if (target == null)
            {
                target = new DefaultTarget();
            }
            return target;
        }
        public void SetTarget(IRenderTarget value)
        {
            target = value;
        }
    }
}
