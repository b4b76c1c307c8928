using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ReservedMarker
{
  /// <summary>
  /// Initializes a new instance of the <see cref="ReservedMarker"/> class.
  /// </summary>
  public ReservedMarker()
  {
  }
}
