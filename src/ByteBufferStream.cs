/// <summary>
/// Serves a stream over a byte array: either one it owns and grows, or a caller's array or a window
/// of it, which it never grows. The fields origin, position, length and capacity are all indices
/// into buffer. Length, Position and GetCapacity subtract origin, so callers see offsets from the
/// window's start. Writes past the end extend length and zero any gap left by seeking beyond it;
/// reallocation goes through EnsureCapacity and SetCapacity. Dispose only closes the stream, after
/// which the members that check isOpen throw.
/// </summary>
internal sealed class ByteBufferStream : StreamBase, System.IDisposable
{
    private byte[] buffer;
    /// <summary>
    /// Index in buffer where the stream's data begins; it is nonzero only for a window made with an
    /// index.
    /// </summary>
    private int origin;
    /// <summary>
    /// Absolute index of the next byte; it may lie past length after Position or Seek moves beyond
    /// the end.
    /// </summary>
    private int position;
    /// <summary>
    /// Absolute end index of the data, not a count: a window with index 10 and count 20 has length
    /// 30, while Length reports 20.
    /// </summary>
    private int length;
    /// <summary>
    /// Absolute index limit before reallocation; it equals buffer.Length for streams over a
    /// caller's array.
    /// </summary>
    private int capacity;
    /// <summary>
    /// Only the capacity constructor sets this, so streams over a caller's array never reallocate,
    /// and growing them past capacity throws in SetCapacity.
    /// </summary>
    private bool expandable;
    private bool writable;
    private bool isOpen;
    private bool disposed;
    public ByteBufferStream() : this(0)
    {
    }
    /// <summary>
    /// Starts empty, growable and writable; with capacity 0 the first write that needs room
    /// allocates 256 bytes through EnsureCapacity.
    /// </summary>
    public ByteBufferStream(int capacity)
    {
        if (capacity < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        this.buffer = new byte[capacity];
        this.capacity = capacity;
        this.expandable = true;
        this.writable = true;
        this.origin = 0;
        this.isOpen = true;
    }
    public ByteBufferStream(byte[] buffer) : this(buffer, true)
    {
    }
    /// <summary>
    /// Treats the whole array as data, so Length starts at buffer.Length and Position at 0;
    /// expandable stays false.
    /// </summary>
    public ByteBufferStream(byte[] buffer, bool writable)
    {
        if (buffer == null)
        {
            throw new System.ArgumentNullException();
        }
        this.buffer = buffer;
        this.length = this.capacity = buffer.Length;
        this.writable = writable;
        this.origin = 0;
        this.isOpen = true;
    }
    public ByteBufferStream(byte[] buffer, int index, int count) : this(buffer, index, count, true)
    {
    }
    /// <summary>
    /// Exposes count bytes starting at index: origin and position start at index, and Length is
    /// count.
    /// </summary>
    public ByteBufferStream(byte[] buffer, int index, int count, bool writable)
    {
        if (buffer == null)
        {
            throw new System.ArgumentNullException();
        }
        if (index < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        // The subtraction cannot overflow where index + count could.
        if (buffer.Length - index < count)
        {
            throw new System.ArgumentException();
        }
        this.buffer = buffer;
        this.origin = this.position = index;
        this.length = this.capacity = index + count;
        this.writable = writable;
        this.expandable = false;
        this.isOpen = true;
    }
    public override bool CanRead
    {
        get
        {
            return this.isOpen;
        }
    }
    public override bool CanSeek
    {
        get
        {
            return this.isOpen;
        }
    }
    public override bool CanWrite
    {
        get
        {
            return this.writable;
        }
    }
    /// <summary>
    /// Marks the stream closed and unwritable but keeps the buffer, so GetBuffer and ToArray, which
    /// do not check isOpen, still return its bytes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!this.disposed)
        {
            if (disposing)
            {
                this.isOpen = false;
                this.writable = false;
                this.expandable = false;
            }
            this.disposed = true;
        }
    }
    /// <summary>
    /// Grows to the largest of value, 256 and twice the capacity: with capacity 300 a need of 310
    /// gives 600, and with capacity 0 a need of 5 gives 256. Returns true only after reallocating,
    /// which tells callers the new bytes are already zero. A negative value comes from an
    /// overflowed position plus count.
    /// </summary>
    private bool EnsureCapacity(int value)
    {
        if (value < 0)
        {
            throw new System.IO.IOException();
        }
        if (value > this.capacity)
        {
            int newCapacity = value;
            if (newCapacity < 256)
            {
                newCapacity = 256;
            }
            if (newCapacity < this.capacity * 2)
            {
                newCapacity = this.capacity * 2;
            }
            this.SetCapacity(newCapacity);
            return true;
        }
        return false;
    }
    public override void Flush()
    {
    }
    /// <summary>
    /// Returns the backing array itself, including bytes before origin and beyond length; changes
    /// to it show through the stream.
    /// </summary>
    internal byte[] GetBuffer()
    {
        return this.buffer;
    }
    /// <summary>
    /// Both bounds are absolute indices into the array that GetBuffer returns.
    /// </summary>
    internal void GetBounds(out int start, out int end)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        start = this.origin;
        end = this.length;
    }
    internal int GetPositionInternal()
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        return this.position;
    }
    /// <summary>
    /// Skips up to count bytes without copying and returns how many were skipped: with length 30
    /// and position 25, a count of 10 skips 5. A position past the end gives 0, not a negative
    /// step.
    /// </summary>
    public int AdvanceRead(int count)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        int skipped = this.length - this.position;
        if (skipped > count)
        {
            skipped = count;
        }
        if (skipped < 0)
        {
            skipped = 0;
        }
        this.position += skipped;
        return skipped;
    }
    public int GetCapacity()
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        return this.capacity - this.origin;
    }
    /// <summary>
    /// Setting the current capacity does nothing, even on a fixed stream. Any other value needs an
    /// expandable stream and must keep all the data; copying from index 0 to length covers it
    /// because an expandable stream has origin 0.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (value != this.capacity)
        {
            if (!this.expandable)
            {
                throw new System.Exception();
            }
            if (value < this.length)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if (value > 0)
            {
                byte[] newBuffer = new byte[value];
                if (this.length > 0)
                {
                    System.Buffer.BlockCopy(this.buffer, 0, newBuffer, 0, this.length);
                }
                this.buffer = newBuffer;
            }
            else
            {
                this.buffer = null;
            }
            this.capacity = value;
        }
    }
    public override long Length
    {
        get
        {
            if (!this.isOpen)
            {
                throw new System.Exception();
            }
            return (long)(this.length - this.origin);
        }
    }
    public override long Position
    {
        get
        {
            if (!this.isOpen)
            {
                throw new System.Exception();
            }
            return (long)(this.position - this.origin);
        }
        set
        {
            if (!this.isOpen)
            {
                throw new System.Exception();
            }
            if (value < 0L)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if (value > System.Int32.MaxValue)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            // Not checked against length: the position may pass the end, and a later write fills
            // the gap with zeros.
            this.position = this.origin + (int)value;
        }
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (buffer == null)
        {
            throw new System.ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (buffer.Length - offset < count)
        {
            throw new System.ArgumentException();
        }
        // Copies at most the bytes between position and length; a read at or past the end returns
        // 0 and leaves position unchanged.
        int available = this.length - this.position;
        if (available > count)
        {
            available = count;
        }
        if (available <= 0)
        {
            return 0;
        }
        if (available <= 8)
        {
            int index = available;
            while ((index = index - 1) >= 0)
            {
                buffer[offset + index] = this.buffer[this.position + index];
            }
        }
        else
        {
            System.Buffer.BlockCopy(this.buffer, this.position, buffer, offset, available);
        }
        this.position += available;
        return available;
    }
    public override int ReadByte()
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (this.position >= this.length)
        {
            return -1;
        }
        return this.buffer[this.position++];
    }
    /// <summary>
    /// origin follows the SeekOrigin numbering: 0 counts from the window's start, 1 from the
    /// current position and 2 from the end. Each case throws IOException for a target before origin
    /// but allows one past the end.
    /// </summary>
    public override long Seek(long offset, int origin)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (offset > System.Int32.MaxValue)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        switch (origin)
        {
            case 0:
                {
                    if (offset < 0L)
                    {
                        throw new System.IO.IOException();
                    }
                    this.position = this.origin + (int)offset;
                    break;
                }

            case 1:
                {
                    if (offset + (long)this.position < (long)this.origin)
                    {
                        throw new System.IO.IOException();
                    }
                    this.position += (int)offset;
                    break;
                }

            case 2:
                {
                    if (this.length + offset < this.origin)
                    {
                        throw new System.IO.IOException();
                    }
                    this.position = this.length + (int)offset;
                    break;
                }

            default:
                {
                    throw new System.ArgumentException();
                }
        }
        return (long)(this.position - this.origin);
    }
    /// <summary>
    /// There is no isOpen check, but Dispose clears writable, so a disposed stream still throws
    /// here.
    /// </summary>
    public override void SetLength(long value)
    {
        if (!this.writable)
        {
            throw new System.Exception();
        }
        if (value > System.Int32.MaxValue)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (value < 0L || value > (long)(System.Int32.MaxValue - this.origin))
        {
            throw new System.ArgumentOutOfRangeException();
        }
        int newLength = this.origin + (int)value;
        // Growing without reallocation zeroes the bytes between the old and new length, which may
        // still hold data cut off by an earlier shorter SetLength. For example, with length 10,
        // SetLength(4) then SetLength(8) zeroes indices 4 to 7. After a reallocation these bytes
        // are already zero.
        if (!this.EnsureCapacity(newLength) && newLength > this.length)
        {
            System.Array.Clear(this.buffer, this.length, newLength - this.length);
        }
        this.length = newLength;
        // Keeps the position inside the shortened data.
        if (this.position > newLength)
        {
            this.position = newLength;
        }
    }
    public byte[] ToArray()
    {
        // Copies only the bytes from origin to length, unlike GetBuffer.
        byte[] copy = new byte[this.length - this.origin];
        System.Buffer.BlockCopy(this.buffer, this.origin, copy, 0, this.length - this.origin);
        return copy;
    }
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (!this.writable)
        {
            throw new System.Exception();
        }
        if (buffer == null)
        {
            throw new System.ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        if (buffer.Length - offset < count)
        {
            throw new System.ArgumentException();
        }
        int end = this.position + count;
        // position + count wraps negative on overflow.
        if (end < 0)
        {
            throw new System.IO.IOException();
        }
        // Example: with length 10, position 15 and count 3, indices 10 to 17 are cleared and
        // length becomes 18, so after the write the gap from 10 to 14 reads as zeros. On a stream
        // that cannot grow, passing capacity throws from SetCapacity.
        if (end > this.length)
        {
            bool mustClear = this.position > this.length;
            if (end > this.capacity && this.EnsureCapacity(end))
            {
                mustClear = false;
            }
            if (mustClear)
            {
                System.Array.Clear(this.buffer, this.length, end - this.length);
            }
            this.length = end;
        }
        if (count <= 8)
        {
            int index = count;
            while ((index = index - 1) >= 0)
            {
                this.buffer[this.position + index] = buffer[offset + index];
            }
        }
        else
        {
            System.Buffer.BlockCopy(buffer, offset, this.buffer, this.position, count);
        }
        this.position = end;
    }
    public override void WriteByte(byte value)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (!this.writable)
        {
            throw new System.Exception();
        }
        if (this.position >= this.length)
        {
            int newLength = this.position + 1;
            bool mustClear = this.position > this.length;
            if (newLength >= this.capacity && this.EnsureCapacity(newLength))
            {
                mustClear = false;
            }
            // Only the gap between the old length and position is cleared, because the byte at
            // position is written next.
            if (mustClear)
            {
                System.Array.Clear(this.buffer, this.length, this.position - this.length);
            }
            this.length = newLength;
        }
        this.buffer[this.position++] = value;
    }
    /// <summary>
    /// Writes the data from origin to length, not the whole buffer.
    /// </summary>
    public void WriteTo(System.IO.Stream stream)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        if (stream == null)
        {
            throw new System.ArgumentNullException();
        }
        stream.Write(this.buffer, this.origin, this.length - this.origin);
    }
    internal int ReadInt32()
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        // Position advances before the bounds check; on a short read it is left at length when the
        // exception is thrown, so the bytes that were present are consumed.
        int end = this.position + 4;
        this.position = end;
        if (end > this.length)
        {
            this.position = this.length;
            throw new System.Exception();
        }
        // Reads four bytes little-endian, so bytes 01 02 03 04 give 0x04030201.
        return (int)this.buffer[end - 4] | (int)this.buffer[end - 3] << 8 | (int)this.buffer[end - 2] << 16 | (int)this.buffer[end - 1] << 24;
    }
}
