using System;

/// <summary>
/// Command given by three points (two control points and an end point).
/// </summary>
internal sealed class CubicBezierCommand : ParseNode
{
  /// <summary>
  /// The points; an entry the description did not give stays null.
  /// </summary>
  private readonly NameValuePair[] points;

  /// <summary>
  /// Initializes a new instance of the <see cref="CubicBezierCommand"/> class.
  /// </summary>
  /// <param name="points">The points in document order.</param>
  internal CubicBezierCommand(NameValuePair[] points)
  {
    this.points = points;
  }
}
