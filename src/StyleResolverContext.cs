using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Resolves run properties against a render context.
/// </summary>
internal sealed class StyleResolverContext : IRunColorResolver
{
  private readonly RenderContext context;
  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="resources"></param>
  public StyleResolverContext(RenderContext resources)
  {
    this.context = resources;
  }
  /// <summary>
  /// Resolves the fill of the run properties.
  /// </summary>
  public Color2 ResolveStyle(RunProperties transform)
  {
      return transform.GetFill().ResolveFor(context);
  }
  /// <summary>
  /// Resolves the outline of the run properties, if any.
  /// </summary>
  /// <param name="transform"></param>
  public Color2 ResolveParentStyle(RunProperties transform)
  {
      return transform.GetOutline().GetFill() != null ? transform.GetOutline().GetFill().ResolveFor(context) : Color2.Transparent;
  }
}
