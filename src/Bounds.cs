using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Minimum, maximum and marker values.
/// </summary>
internal sealed class Bounds
{
  /// <summary>
  /// Maximum value.
  /// </summary>
  public double Maximum;
  /// <summary>
  /// Marker value.
  /// </summary>
  public long Marker = long.MinValue;
  /// <summary>
  /// Minimum value.
  /// </summary>
  public double Minimum;
  /// <summary>
  /// Initializes a new instance of the <see cref="Bounds"/> class.
  /// </summary>
  public Bounds()
  {
  }
}
