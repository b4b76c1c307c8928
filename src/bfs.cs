using System;

/// <summary>
/// Command given by three points (two control points and an end point).
/// </summary>
internal sealed class bfs : ParseNode
{
  /// <summary>
  /// The points; an entry the description did not give stays null.
  /// </summary>
  private readonly NameValuePair[] points;

  /// <summary>
  /// Initializes a new instance of the <see cref="bfs"/> class.
  /// </summary>
  /// <param name="points">The points in document order.</param>
  internal bfs(NameValuePair[] points)
  {
    this.points = points;
  }
}
