using System;
using System.Globalization;

/// <summary>
/// A length or coordinate of a path description: either a number or the name of a value
/// defined elsewhere in the description.
/// </summary>
internal sealed class PathCoordinate
{
  /// <summary>
  /// The number; 0 when the value is a name.
  /// </summary>
  private readonly double number;
  /// <summary>
  /// The name of the value; null when the value is a number.
  /// </summary>
  private readonly string name;

  /// <summary>
  /// Initializes a new instance of the <see cref="PathCoordinate"/> class from a number.
  /// </summary>
  internal PathCoordinate(double value)
  {
    this.number = value;
  }
  /// <summary>
  /// Initializes a new instance of the <see cref="PathCoordinate"/> class from attribute text: text that reads
  /// as a number gives that number, other non-empty text is kept as a name, empty text gives 0.
  /// </summary>
  internal PathCoordinate(string text)
  {
    double value;
    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
    {
      this.number = value;
    }
    else if (!string.IsNullOrEmpty(text))
    {
      this.name = text;
    }
  }
}
