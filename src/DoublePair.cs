using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Pair of double values.
/// </summary>
internal sealed class DoublePair : IDoublePair
{
  /// <summary>
  /// First value
  /// </summary>
  private double first;
  /// <summary>
  /// Second value
  /// </summary>
  private double second;
  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="first"></param>
  /// <param name="second"></param>
  public DoublePair(double first, double second)
  {
      this.first = first;
      this.second = second;
  }
  /// <summary>
  /// The first value
  /// </summary>
  public double GetFirst()
  {
      return first;
  }
  /// <summary>
  /// The second value
  /// </summary>
  public double GetSecond()
  {
      return second;
  }
}
