using System;
using System.Collections.Generic;

/// <summary>
/// Command given by any number of points.
/// </summary>
internal sealed class PointListCommand : ParseNode
{
  /// <summary>
  /// The points in document order.
  /// </summary>
  private readonly List<NameValuePair> points = new List<NameValuePair>();

  /// <summary>
  /// Appends a point.
  /// </summary>
  internal void AddPoint(NameValuePair point)
  {
    this.points.Add(point);
  }
}
