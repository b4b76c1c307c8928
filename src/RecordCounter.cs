using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Holds a count.
/// </summary>
internal sealed class RecordCounter : ICountHolder
{
  /// <summary>
  /// The count.
  /// </summary>
  private int count;
  /// <summary>
  /// Initializes a new instance of the <see cref="RecordCounter"/> class.
  /// </summary>
  public RecordCounter()
  {
  }

  /// <summary>
  /// Gets the count.
  /// </summary>
  public int GetCount()
  {
      return count;
  }

  /// <summary>
  /// Sets the count.
  /// </summary>
  public void SetCount(int value)
  {
      count = value;
  }
}
