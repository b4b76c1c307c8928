using System;

/// <summary>
/// Command given by two points (a control point and an end point).
/// </summary>
internal sealed class QuadraticBezierCommand : ParseNode
{
  /// <summary>
  /// The points; an entry the description did not give stays null.
  /// </summary>
  private readonly NameValuePair[] points;

  /// <summary>
  /// Initializes a new instance of the <see cref="QuadraticBezierCommand"/> class.
  /// </summary>
  /// <param name="points">The points in document order.</param>
  internal QuadraticBezierCommand(NameValuePair[] points)
  {
    this.points = points;
  }
}
