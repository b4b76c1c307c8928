using System;

/// <summary>
/// Stores byte values by index.
/// </summary>
internal interface IByteStore
{
  /// <summary>
  /// Stores a value at an index; storing past the end extends the store, with zeros in any gap.
  /// </summary>
  void clk(int index, ref byte value);

  /// <summary>
  /// Gets the value stored at an index.
  /// </summary>
  void clj(int index, out byte value);

  /// <summary>
  /// Gets the number of stored values.
  /// </summary>
  int clj();

  /// <summary>
  /// Removes all stored values.
  /// </summary>
  void Clear();
}
