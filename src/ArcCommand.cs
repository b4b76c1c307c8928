using System;

/// <summary>
/// Command given by two lengths (<see cref="PathCoordinate"/>) and two angles (<see cref="PathAngle"/>).
/// </summary>
internal sealed class ArcCommand : ParseNode
{
  /// <summary>
  /// The first length.
  /// </summary>
  private PathCoordinate firstLength;
  /// <summary>
  /// The second length.
  /// </summary>
  private PathCoordinate secondLength;
  /// <summary>
  /// The first angle.
  /// </summary>
  private PathAngle firstAngle;
  /// <summary>
  /// The second angle.
  /// </summary>
  private PathAngle secondAngle;

  /// <summary>
  /// Sets the first length.
  /// </summary>
  internal void SetFirst(PathCoordinate value)
  {
    this.firstLength = value;
  }
  /// <summary>
  /// Sets the second length.
  /// </summary>
  internal void SetSecond(PathCoordinate value)
  {
    this.secondLength = value;
  }
  /// <summary>
  /// Sets the first angle.
  /// </summary>
  internal void SetFirst(PathAngle value)
  {
    this.firstAngle = value;
  }
  /// <summary>
  /// Sets the second angle.
  /// </summary>
  internal void SetSecond(PathAngle value)
  {
    this.secondAngle = value;
  }
}
