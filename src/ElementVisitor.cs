/*
 * Base visitor whose Enter and Leave hooks do nothing, so a subclass overrides only the element
 * types it needs. Elements call the matching hook from Render, as Polyline does with Enter(this).
 * The overload is chosen by the static type of the argument.
 */
using System;

internal class ElementVisitor : IDisposable
{
    public ElementVisitor()
    {
    }

    #region Functionality
    [TableLoad(true)]
    public virtual void Enter(BoxSize path)
    {
    }

    [TableLoad(true)]
    public virtual void Leave(BoxSize path)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(AppearanceStream canvas)
    {
    }

    [TableLoad(true)]
    public virtual void Leave(AppearanceStream canvas)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(TextBlock2 textBlock)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(GlyphPath glyphPath)
    {
    }

    [TableLoad(true)]
    public virtual void Leave(GlyphPath glyphPath)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(BezierSegment segment)
    {
    }

    [TableLoad(true)]
    public virtual void Leave(BezierSegment segment)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(Polyline gr)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(QuadPath quadPath)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(ImageTile tile)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(LineElement path)
    {
    }		

    [TableLoad(true)]
    public virtual void Enter(LabeledPoint2 path)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(ResourceEntry4 path)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(CheckBoxData image)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(ArcOperation textVisual)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(LabeledPoint3 point)
    {
    }

    [TableLoad(true)]
    public virtual void Enter(PushButtonData glyphs)
    {
    }

    /// <summary>
    /// The only hook that returns a result. It returns true unless overridden and is paired with a
    /// Leave for the same type.
    /// </summary>
    [TableLoad(true)]
    public virtual bool CanEnter(StateContainer clip)
    {
        return true;
    }

    [TableLoad(true)]
    public virtual void Leave(StateContainer paramClip)
    {
    }

    /// <summary>
    /// There is nothing to release here; an override that holds resources can release them.
    /// </summary>
    public virtual void Dispose()
    {
    }
    #endregion
}
