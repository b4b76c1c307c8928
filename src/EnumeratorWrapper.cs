using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Wraps an enumerator.
/// </summary>
internal class EnumeratorWrapper
{
  /// <summary>
  /// Wrapped enumerator.
  /// </summary>
  private readonly System.Collections.IEnumerator enumerator;

  /// <summary>
  /// Initializes a new instance of the <see cref="EnumeratorWrapper"/> class.
  /// </summary>
  public EnumeratorWrapper(System.Collections.IEnumerator enumerator)
  {
    this.enumerator = enumerator;
  }

  /// <summary>
  /// Advances the enumerator to the next element in the collection
  /// </summary>
  public bool MoveNext()
  {
    return this.enumerator.MoveNext();
  }

  /// <summary>
  /// Resets the wrapped enumerator.
  /// </summary>
  public void Reset()
  {
    this.enumerator.Reset();
  }

  /// <summary>
  /// Gets the current element in the collection.
  /// </summary>
  public object GetCurrent()
  {
    return this.enumerator.Current;
  }

  /// <summary>
  /// Gets enclosed enumerator.
  /// </summary>
  protected System.Collections.IEnumerator GetEnumerator()
  {
    return this.enumerator;
  }
}
