using System;

/// <summary>
/// Command given by two points (a control point and an end point).
/// </summary>
internal sealed class avl : ParseNode
{
  /// <summary>
  /// The points; an entry the description did not give stays null.
  /// </summary>
  private readonly NameValuePair[] points;

  /// <summary>
  /// Initializes a new instance of the <see cref="avl"/> class.
  /// </summary>
  /// <param name="points">The points in document order.</param>
  internal avl(NameValuePair[] points)
  {
    this.points = points;
  }
}
