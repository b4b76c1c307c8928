using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Visitable render context.
/// </summary>
internal abstract class RenderNodeBase : FillBase
{
  /// <summary>
  /// Accepts a visitor.
  /// </summary>
  /// <param name="visitor">Render target.</param>
  public abstract void ApplyTo(IRenderTarget visitor);

  /// <summary>
  /// Clones the context.
  /// </summary>
  public abstract RenderNodeBase Clone();

  /// <summary>
  /// Resolves the value for the specified context.
  /// </summary>
  /// <param name="path">Resource container.</param>
  public abstract Color2 ResolveFor(RenderContext path);

  /// <summary>
  /// Ctor
  /// </summary>
  protected RenderNodeBase()
  {
  }

  /// <summary>
  /// Returns the default font source.
  /// </summary>
  /// <param name="resources">Resource container.</param>
  [TableLoadAttribute(true)]
  public virtual FontSource2 GetDefault(RenderContext resources)
  {
    return FontSource2.CreateDefault();
  }
}
