using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Pair of measured values.
/// </summary>
internal sealed class NameValuePair
{
  /// <summary>
  /// The first value.
  /// </summary>
  private PathCoordinate name;
  /// <summary>
  /// The second value.
  /// </summary>
  private PathCoordinate value;
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from string representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(string x, string y)
  {
    this.SetName(new PathCoordinate(x));
    this.SetValue(new PathCoordinate(y));
  }
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from numerical representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(double x, double y)
  {
    this.SetName(new PathCoordinate(x));
    this.SetValue(new PathCoordinate(y));
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class.
  /// </summary>
  internal NameValuePair()
  {
    this.SetName(new PathCoordinate(0d));
    this.SetValue(new PathCoordinate(0d));
  }

  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal PathCoordinate GetName()
  {
    return this.name;
  }
  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal void SetName(PathCoordinate value)
  {
    this.name = value != null ? value : new PathCoordinate(0d);
  }

  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal PathCoordinate GetValue()
  {
    return this.value;
  }
  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal void SetValue(PathCoordinate value)
  {
    this.value = value != null ? value : new PathCoordinate(0d);
  }
}
