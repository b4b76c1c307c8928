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
  private mh name;
  /// <summary>
  /// The second value.
  /// </summary>
  private mh value;
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from string representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(string x, string y)
  {
    this.SetName(new mh(x));
    this.SetValue(new mh(y));
  }
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from numerical representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(double x, double y)
  {
    this.SetName(new mh(x));
    this.SetValue(new mh(y));
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class.
  /// </summary>
  internal NameValuePair()
  {
    this.SetName(new mh(0d));
    this.SetValue(new mh(0d));
  }

  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal mh GetName()
  {
    return this.name;
  }
  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal void SetName(mh value)
  {
    this.name = value != null ? value : new mh(0d);
  }

  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal mh GetValue()
  {
    return this.value;
  }
  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal void SetValue(mh value)
  {
    this.value = value != null ? value : new mh(0d);
  }
}
