/*
 * An empty class with only a parameterless constructor and no state.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class NullPlaceholder
{
  /// <summary>
  /// Ctor
  /// </summary>
  public NullPlaceholder()
  {
  }
}
