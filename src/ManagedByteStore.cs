using System;
using System.Collections.Generic;

/// <summary>
/// Byte store in managed memory; the fallback when the native store cannot be used.
/// </summary>
internal sealed class ManagedByteStore : IByteStore
{
  /// <summary>
  /// The stored values.
  /// </summary>
  private readonly List<byte> values = new List<byte>();

  /// <inheritdoc />
  public void SetValue(int index, ref byte value)
  {
    if (index < 0)
    {
      throw new ArgumentOutOfRangeException(nameof(index));
    }
    while (this.values.Count <= index)
    {
      this.values.Add(0);
    }
    this.values[index] = value;
  }

  /// <inheritdoc />
  public void GetValue(int index, out byte value)
  {
    if (index < 0 || index >= this.values.Count)
    {
      throw new ArgumentOutOfRangeException(nameof(index));
    }
    value = this.values[index];
  }

  /// <inheritdoc />
  public int GetCount()
  {
    return this.values.Count;
  }

  /// <inheritdoc />
  public void Clear()
  {
    this.values.Clear();
  }
}
