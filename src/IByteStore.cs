using System;

/// <summary>
/// Stores byte values by index.
/// </summary>
internal interface IByteStore
{
  /// <summary>
  /// Stores a value at an index; storing past the end extends the store, with zeros in any gap.
  /// </summary>
  void SetValue(int index, ref byte value);

  /// <summary>
  /// Gets the value stored at an index.
  /// </summary>
  void GetValue(int index, out byte value);

  /// <summary>
  /// Gets the number of stored values.
  /// </summary>
  int GetCount();

  /// <summary>
  /// Removes all stored values.
  /// </summary>
  void Clear();
}
