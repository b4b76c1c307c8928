using System;

/// <summary>
/// Command given by one point.
/// </summary>
internal sealed class SinglePointCommand : ParseNode
{
  /// <summary>
  /// The point; null until set.
  /// </summary>
  private NameValuePair point;

  /// <summary>
  /// Sets the point.
  /// </summary>
  internal void SetPoint(NameValuePair value)
  {
    this.point = value;
  }
}
