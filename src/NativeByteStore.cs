using System;
using System.Runtime.InteropServices;

/// <summary>
/// Byte store in unmanaged (native) memory; dispose it to free the memory.
/// </summary>
internal sealed class NativeByteStore : IByteStore, IDisposable
{
  /// <summary>
  /// The unmanaged block; zero once disposed.
  /// </summary>
  private IntPtr block;
  /// <summary>
  /// Size of the block in bytes.
  /// </summary>
  private int capacity;
  /// <summary>
  /// Number of stored values.
  /// </summary>
  private int count;

  /// <summary>
  /// Initializes a new instance of the <see cref="NativeByteStore"/> class with a small block.
  /// </summary>
  public NativeByteStore()
  {
    this.capacity = 16;
    this.block = Marshal.AllocHGlobal(this.capacity);
  }

  /// <inheritdoc />
  public void SetValue(int index, ref byte value)
  {
    this.CheckNotDisposed();
    if (index < 0)
    {
      throw new ArgumentOutOfRangeException(nameof(index));
    }
    if (index >= this.capacity)
    {
      int newCapacity = Math.Max(this.capacity * 2, index + 1);
      this.block = Marshal.ReAllocHGlobal(this.block, new IntPtr(newCapacity));
      this.capacity = newCapacity;
    }
    for (int i = this.count; i < index; i++)
    {
      Marshal.WriteByte(this.block, i, 0);
    }
    Marshal.WriteByte(this.block, index, value);
    if (index >= this.count)
    {
      this.count = index + 1;
    }
  }

  /// <inheritdoc />
  public void GetValue(int index, out byte value)
  {
    this.CheckNotDisposed();
    if (index < 0 || index >= this.count)
    {
      throw new ArgumentOutOfRangeException(nameof(index));
    }
    value = Marshal.ReadByte(this.block, index);
  }

  /// <inheritdoc />
  public int GetCount()
  {
    return this.count;
  }

  /// <inheritdoc />
  public void Clear()
  {
    this.count = 0;
  }

  /// <summary>
  /// Frees the unmanaged block.
  /// </summary>
  public void Dispose()
  {
    if (this.block != IntPtr.Zero)
    {
      Marshal.FreeHGlobal(this.block);
      this.block = IntPtr.Zero;
      this.capacity = 0;
      this.count = 0;
    }
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Frees the unmanaged block when the store was not disposed.
  /// </summary>
  ~NativeByteStore()
  {
    if (this.block != IntPtr.Zero)
    {
      Marshal.FreeHGlobal(this.block);
    }
  }

  /// <summary>
  /// Throws when the store has been disposed.
  /// </summary>
  private void CheckNotDisposed()
  {
    if (this.block == IntPtr.Zero)
    {
      throw new ObjectDisposedException(nameof(NativeByteStore));
    }
  }
}
