internal sealed class ByteBufferStream : StreamBase, System.IDisposable
{
    private byte[] buffer;
    private int origin;
    private int position;
    private int length;
    private int capacity;
    private bool expandable;
    private bool writable;
    private bool isOpen;
    private bool disposed;
    public ByteBufferStream() : this(0)
    {
    }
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
    public ByteBufferStream(byte[] buffer, bool writable)
    {
        if (buffer == null)
        {
            throw new System.ArgumentNullException();
        }
        // The caller's array is used directly without copying, so writes through the stream change
        // that array. The expandable flag stays false, which means the capacity is fixed.
        this.buffer = buffer;
        this.length = this.capacity = buffer.Length;
        this.writable = writable;
        this.origin = 0;
        this.isOpen = true;
    }
    public ByteBufferStream(byte[] buffer, int index, int count) : this(buffer, index, count, true)
    {
    }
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
        if (buffer.Length - index < count)
        {
            throw new System.ArgumentException();
        }
        this.buffer = buffer;
        // A stream over a slice starts at the index. Position, Length and Seek are reported
        // relative to this origin, while the internal fields stay absolute indices into the shared
        // array.
        this.origin = this.position = index;
        this.length = this.capacity = index + count;
        this.writable = writable;
        // A stream over a caller's slice never reallocates, so any write past the slice end throws
        // instead of growing.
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
    /// Only the flags are cleared. The buffer stays referenced, so GetBuffer still returns it after
    /// disposal.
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
    /// Returns true only when a new buffer was allocated. Callers rely on this to skip clearing
    /// bytes that are already zero.
    /// </summary>
    private bool EnsureCapacity(int value)
    {
        if (value < 0)
        {
            throw new System.IO.IOException();
        }
        // Growth is at least 256 bytes and at least double the current capacity. Writes that grow
        // one byte at a time therefore cost amortized constant time. For example, capacity 300 and
        // a request for 301 give 600.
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
    /// Returns the live internal array, which may be larger than the data. Use GetBounds to find
    /// the valid range from origin to length.
    /// </summary>
    internal byte[] GetBuffer()
    {
        return this.buffer;
    }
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
    public int AdvanceRead(int count)
    {
        if (!this.isOpen)
        {
            throw new System.Exception();
        }
        // Skips at most the remaining bytes and never moves backward. If the position is already
        // past the end, nothing is skipped and the method returns 0.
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
            // Capacity may never drop below the logical length, because that would discard data
            // still inside the stream.
            if (value < this.length)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            if (value > 0)
            {
                byte[] newBuffer = new byte[value];
                if (this.length > 0)
                {
                    // Only bytes up to the length are copied. Bytes between the length and the old
                    // capacity are dropped, and the new buffer holds zeros there.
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
            // The position may be set beyond the length. Reads then return 0 bytes, and a write
            // fills the gap with zeros.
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
        int available = this.length - this.position;
        if (available > count)
        {
            available = count;
        }
        if (available <= 0)
        {
            return 0;
        }
        // For eight bytes or fewer, a plain loop copies the data instead of calling BlockCopy.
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
                    // A relative seek may not land before the origin. A seek forward beyond the
                    // length is allowed, and a later write zero-fills the gap.
                    if (offset + (long)this.position < (long)this.origin)
                    {
                        throw new System.IO.IOException();
                    }
                    this.position += (int)offset;
                    break;
                }

            case 2:
                {
                    // Offsets are relative to the logical end. A negative offset that would move
                    // before the origin is rejected.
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
        // Growing the length inside the existing buffer exposes old bytes, so they are cleared.
        // When EnsureCapacity reallocates, the new array is already zeroed and no clear is needed.
        if (!this.EnsureCapacity(newLength) && newLength > this.length)
        {
            System.Array.Clear(this.buffer, this.length, newLength - this.length);
        }
        this.length = newLength;
        if (this.position > newLength)
        {
            this.position = newLength;
        }
    }
    /// <summary>
    /// Copies only the bytes from the origin to the length, not the unused capacity.
    /// </summary>
    public byte[] ToArray()
    {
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
        // A sum past Int32.MaxValue wraps to a negative value, so a negative end means the write
        // would overflow the addressable range.
        if (end < 0)
        {
            throw new System.IO.IOException();
        }
        if (end > this.length)
        {
            // A write that starts past the current length leaves a gap of stale bytes unless they
            // are cleared. A freshly grown buffer is already zeroed, so the clear is skipped after
            // a reallocation.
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
            // Same gap rule as Write: bytes between the old length and the position must read as
            // zero. Only a fresh allocation from EnsureCapacity guarantees that.
            bool mustClear = this.position > this.length;
            if (newLength >= this.capacity && this.EnsureCapacity(newLength))
            {
                mustClear = false;
            }
            if (mustClear)
            {
                System.Array.Clear(this.buffer, this.length, this.position - this.length);
            }
            this.length = newLength;
        }
        this.buffer[this.position++] = value;
    }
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
        // The position moves past the four bytes before the bounds check. On a short read it is
        // clamped to the length, so the stream ends at its end rather than beyond it.
        int end = this.position + 4;
        this.position = end;
        if (end > this.length)
        {
            this.position = this.length;
            throw new System.Exception();
        }
        // Reads four bytes with byte k at weight 16, k+1 at 0, k+2 at 8 and k+3 at 24, so bytes 01
        // 02 03 04 give 0x04010302. This order is neither plain little-endian nor big-endian, and
        // every producer of these values must match it.
        return (int)this.buffer[end - 2] | (int)this.buffer[end - 4] << 16 | (int)this.buffer[end - 3] << 8 | (int)this.buffer[end - 1] << 24;
    }
}
internal sealed class DataBlockFiller
{
    private SubStreamReader reader;
    private CffFont font;
    public DataBlockFiller(CffFont font, SubStreamReader reader)
    {
        this.reader = reader;
        this.font = font;
    }
    /// <summary>
    /// Format 0 takes its block size from the font. Format 3 stores a 16-bit count of 3-byte
    /// records plus 2 trailing bytes, so a count of 4 gives 14 bytes. Any other format leaves the
    /// size at 0 and reads an empty block.
    /// </summary>
    public void FillBlock(TableSink sink)
    {
        this.reader.Seek(this.font.GetDefaultStyle().igl().cpd);
        sink.mhe(this.reader.ReadByte());
        int size = 0;
        byte format = sink.rue();
        switch (format)
        {
            case 0:
            {
                size = ((FontFile3)this.font).dih();
                break;
            }

            case 3:
            {
                size = this.reader.ReadUInt16Checked() * 3 + 2;
                break;
            }
        }
        sink.mhe(new byte[size]);
        for (int i = 0; i < sink.mhe().Length; i++)
        {
            sink.mhe()[i] = this.reader.ReadByte();
        }
    }
}
internal sealed class DoubleHolder
{
    private double value;
    public DoubleHolder()
    {
    }
    public double Value()
    {
        return this.value;
    }
    public void Value(double value)
    {
        this.value = value;
    }
}
internal sealed class TransformStack
{
    private System.Collections.Generic.Stack<ViewTransform> stack = new System.Collections.Generic.Stack<ViewTransform>();
    public TransformStack()
    {
    }
    /// <summary>
    /// Each new transform is derived from the current top, so transforms build up through the
    /// nesting depth.
    /// </summary>
    public void Push(ElementWriter writer)
    {
        ViewTransform transform = this.Current().Derive(writer);
        this.stack.Push(transform);
    }
    /// <summary>
    /// Popping an empty stack does nothing, which lets unbalanced Pop calls pass without an error.
    /// </summary>
    public void Pop()
    {
        if (this.stack.Count > 0)
        {
            this.stack.Pop();
        }
    }
    public BoundingBox GetBoundingBox(System.Drawing.RectangleF bounds)
    {
        ViewTransform current = this.Current();
        AffineMatrix2 matrix = current.BuildMatrix();
        AffineMatrix2 translation = current.ComputeTranslation();
        return new BoundingBox(matrix, translation);
    }
    /// <summary>
    /// When the stack is empty, the method returns a fresh default transform rather than throwing.
    /// That transform is not stored on the stack.
    /// </summary>
    public ViewTransform Current()
    {
        if (this.stack.Count == 0)
        {
            return new ViewTransform();
        }
        return this.stack.Peek();
    }
}
internal sealed class ArcSegment : IGlyphItem, System.ICloneable
{
    private double x;
    private double y;
    private Item owner;
    public ArcSegment(double x, double y)
    {
        this.x = x;
        this.y = y;
    }
    public double X()
    {
        return this.x;
    }
    public void X(double value)
    {
        this.x = value;
    }
    public double Y()
    {
        return this.y;
    }
    public void Y(double value)
    {
        this.y = value;
    }
    internal Item Owner()
    {
        return this.owner;
    }
    internal void Owner(Item owner)
    {
        this.owner = owner;
    }
    /// <summary>
    /// The copy keeps the coordinates but not the owner, so a duplicate starts without an owner.
    /// </summary>
    public IGlyphItem Duplicate()
    {
        return new ArcSegment(this.x, this.y);
    }
    public void Offset(double dx, double dy)
    {
        this.x += dx;
        this.y += dy;
    }
    /// <summary>
    /// The matrix writes its result directly back into the coordinate fields.
    /// </summary>
    public void Transform(AffineMatrix matrix)
    {
        matrix.lrm(this.x, this.y, out this.x, out this.y);
    }
    public object Clone()
    {
        return new ArcSegment(this.x, this.y);
    }
}
internal sealed partial class Header : GlyphTableBase
{
    private CharMapBase3 primary;
    private string keyFormat = StringTable.Lookup(-823263841);
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Header.CmapEntry>> entries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Header.CmapEntry>>();
    public Header(FontFileInfo info, FontFile2 file) : base(info, file)
    {
        // A new table starts with three platform and encoding entries, each built with format 4
        // and an empty subtable.
        this.AddEntry(0, 3, 4);
        this.AddEntry(1, 0, 4);
        this.AddEntry(3, 1, 4);
    }
    internal Header(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }
    public void AddEntry(int platformId, int encodingId, int format)
    {
        Header.CmapEntry entry = new Header.CmapEntry((ushort)platformId, (ushort)encodingId, format, this);
        string key = this.BuildKey((ushort)platformId, (ushort)encodingId);
        if (!this.entries.ContainsKey(key))
        {
            this.entries[key] = new System.Collections.Generic.List<Header.CmapEntry>();
        }
        this.entries[key].Add(entry);
    }
    public CharMapBase3[] GetEntries(ushort platformId, ushort encodingId)
    {
        this.puo();
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key))
        {
            return new CharMapBase3[0];
        }
        Header.CmapEntry[] list = this.entries[key].ToArray();
        System.Collections.Generic.List<CharMapBase3> result = new System.Collections.Generic.List<CharMapBase3>();
        foreach (Header.CmapEntry entry in list)
        {
            result.Add(entry.subtable);
        }
        return result.ToArray();
    }
    public CharMapBase3 GetPrimary()
    {
        this.puo();
        if (this.primary != null)
        {
            return this.primary;
        }
        CharMapBase3 subtable;
        System.Collections.Generic.List<CharMapBase3> candidates = new System.Collections.Generic.List<CharMapBase3>();
        bool found = false;
        ushort platform;
        // Builds a ranked candidate list and stops at the first platform 3 subtable whose second
        // id is 0 or 10. Preferred subtables go to the front, and the rest are appended. The
        // winner is cached until RemoveEntry clears it.
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                subtable = entry.subtable;
                platform = subtable.qgx();
                switch (platform)
                {
                    case 0:
                    {
                        platform = subtable.fmh();
                        if (platform == 4)
                        {
                            candidates.Insert(0, subtable);
                        }
                        else
                        {
                            candidates.Add(subtable);
                        }
                        break;
                    }

                    case 2:
                    {
                        candidates.Add(subtable);
                        break;
                    }

                    case 3:
                    {
                        if (subtable.fmh() == 0)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.fmh() == 1)
                        {
                            candidates.Add(subtable);
                        }
                        else if (subtable.fmh() == 10)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.fmh() == 4)
                        {
                            candidates.Add(subtable);
                        }
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            if (found)
            {
                break;
            }
        }
        if (candidates.Count > 0)
        {
            this.primary = candidates[0];
        }
        return this.primary;
    }
    internal override void dcf(BinaryInput input)
    {
        base.dcf(input);
    }
    internal override void Read(BinaryInput input)
    {
        base.Read(input);
        if (!this.pum())
        {
            input.crv((long)this.dxs());
            input.pli();
            CharMapBase3 subtable;
            ushort platformId, encodingId;
            int index;
            ushort format;
            string key;
            Header.CmapEntry entry;
            ushort count = input.pli();
            for (index = 0; index < (int)count; index++)
            {
                platformId = input.pli();
                encodingId = input.pli();
                uint offset = input.plc();
                long returnPosition = input.crv();
                // Each subtable offset is measured from the table start. The reader returns to the
                // saved record position afterward so that the next 12-byte record is read in
                // order.
                input.crv((long)(this.dxs() + offset));
                format = input.pli();
                // Format numbers above 6 are followed by an extra 16-bit field, which is skipped
                // here before the subtable is parsed.
                if (format > 6)
                {
                    input.pli();
                }
                subtable = null;
                switch (format)
                {
                    case 0:
                    {
                        subtable = new agf(platformId, encodingId, this);
                        break;
                    }

                    case 2:
                    {
                        subtable = new CharacterMap(platformId, encodingId, this);
                        break;
                    }

                    case 4:
                    {
                        subtable = new CmapTable(platformId, encodingId, this);
                        break;
                    }

                    case 6:
                    {
                        subtable = new s(platformId, encodingId, this);
                        break;
                    }

                    case 8:
                    {
                        subtable = new kp(platformId, encodingId, this);
                        break;
                    }

                    case 10:
                    {
                        subtable = new CharacterRangeMap(platformId, encodingId, this);
                        break;
                    }

                    case 12:
                    {
                        subtable = new RangeCharMap(platformId, encodingId, this);
                        break;
                    }
                }
                // Records with unsupported formats are skipped without adding an entry.
                if (subtable != null)
                {
                    subtable.caq(input);
                    entry = new Header.CmapEntry(platformId, encodingId, (int)format, this);
                    entry.subtable = subtable;
                    key = this.BuildKey(platformId, encodingId);
                    if (!this.entries.ContainsKey(key))
                    {
                        this.entries[key] = new System.Collections.Generic.List<Header.CmapEntry>();
                    }
                    this.entries[key].Add(entry);
                }
                input.crv(returnPosition);
            }
        }
    }
    public void ApplyEncoding(ushort first, ushort second)
    {
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                if (entry.mrv() == 0 && entry.mrw() == 3 || (entry.mrv() == 1 && entry.mrw() == 0 || entry.mrv() == 3 && entry.mrw() == 1))
                {
                    entry.subtable.caq(first, second);
                }
            }
        }
    }
    internal override void Write(out byte[] data, out uint length, out uint checksum)
    {
        if (this.pum())
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (BigEndianWriter3 writer = new BigEndianWriter3(stream, true))
                {
                    System.Collections.Generic.List<Header.CmapEntry> ordered = new System.Collections.Generic.List<Header.CmapEntry>();
                    // Only one entry per key can be written: SortedList.Add throws on a duplicate
                    // key, so a key with two or more entries fails here. Entries come out ordered
                    // by their key string.
                    System.Collections.Generic.SortedList<string, Header.CmapEntry> sorted = new System.Collections.Generic.SortedList<string, Header.CmapEntry>();
                    foreach (string key in this.entries.Keys)
                    {
                        foreach (Header.CmapEntry entry in this.entries[key])
                        {
                            sorted.Add(key, entry);
                        }
                    }
                    foreach (string key in sorted.Keys)
                    {
                        ordered.Add(sorted[key]);
                    }
                    Header.CmapEntry[] list = ordered.ToArray();
                    writer.eos((ushort)0);
                    writer.eos((ushort)list.Length);
                    int dataOffset = 0;
                    for (int i = 0; i < list.Length; i++)
                    {
                        list[i].msb();
                        writer.eos(list[i].mrv());
                        writer.eos(list[i].mrw());
                        // The header is 4 bytes, and there are 8 bytes per record. With 2 entries,
                        // the first offset is 20, and the second is 20 plus the first entry's data
                        // length.
                        writer.eot((uint)(4 + list.Length * 8 + dataOffset));
                        dataOffset += (int)list[i].dataLength;
                    }
                    for (int i = 0; i < list.Length; i++)
                    {
                        writer.eos(list[i].data);
                    }
                    this.dxr(writer, stream, out data, out length, out checksum);
                    return;
                }
            }
        }
        base.Write(out data, out length, out checksum);
    }
    private string BuildKey(ushort platformId, ushort encodingId)
    {
        return string.Format(this.keyFormat, platformId, encodingId);
    }
    /// <summary>
    /// All entries under the key are removed at once. A cached primary with the same ids is cleared
    /// so that GetPrimary picks again.
    /// </summary>
    public bool RemoveEntry(ushort platformId, ushort encodingId)
    {
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key))
        {
            return false;
        }
        this.entries.Remove(key);
        if (this.primary != null && this.primary.qgx() == platformId && this.primary.fmh() == encodingId)
        {
            this.primary = null;
        }
        this.dxr(true);
        return true;
    }
    public Header.CmapEntryBase[] GetEntryList()
    {
        this.puo();
        System.Collections.Generic.List<Header.CmapEntryBase> result = new System.Collections.Generic.List<Header.CmapEntryBase>();
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                result.Add(entry);
            }
        }
        return result.ToArray();
    }
    public abstract class CmapEntryBase
    {
        private ushort platformId;
        private ushort encodingId;
        private ushort format;
        internal CmapEntryBase(ushort platformId, ushort encodingId, ushort format)
        {
            this.platformId = platformId;
            this.encodingId = encodingId;
            this.format = format;
        }
    }
    private sealed partial class CmapEntry : Header.CmapEntryBase
    {
        public byte[] data;
        public uint dataLength;
        public CharMapBase3 subtable;
        public CmapEntry(ushort platformId, ushort encodingId, int format, Header owner) : base(platformId, encodingId, (ushort)format)
        {
            this.subtable = new CmapTable(platformId, encodingId, owner);
        }
    }
}
internal sealed class CharStringReader : Node
{
    public CharStringReader(GlyphRange data) : base(data)
    {
    }
    public FieldKind PeekTokenKind()
    {
        if ((int)this.djs[this.djt] <= 31)
        {
            return FieldKind.Operator;
        }
        return FieldKind.Operand;
    }
    /// <summary>
    /// Encodes operands by the first byte. Values 32 to 246 hold first minus 139, giving -107 to
    /// 107. Values 247 to 250 give (first-247)*256+second+108, so 247 and 0 give 108. Values 251 to
    /// 254 mirror that range negatively. Value 255 is followed by a big-endian 32-bit value.
    /// </summary>
    public int ReadNumber()
    {
        byte first = this.djs[this.djt];
        if ((int)first <= 31)
        {
            throw new ParseException(StringTable.Lookup(-823269457));
        }
        if ((int)first <= 246)
        {
            return (int)first - 139;
        }
        if ((int)first <= 250)
        {
            if (this.djt + 1 < this.djs.qsc())
            {
                this.djt++;
                int second = (int)this.djs[this.djt];
                return ((int)first - 247) * 256 + second + 108;
            }
        }
        else if ((int)first <= 254)
        {
            if (this.djt + 1 < this.djs.qsc())
            {
                this.djt++;
                int second = (int)this.djs[this.djt];
                return -(((int)first - 251) * 256) - second - 108;
            }
        }
        else if (this.djt + 4 < this.djs.qsc())
        {
            this.djt++;
            byte byte1 = this.djs[this.djt];
            this.djt++;
            int byte2 = (int)this.djs[this.djt];
            this.djt++;
            int byte3 = (int)this.djs[this.djt];
            this.djt++;
            int byte4 = (int)this.djs[this.djt];
            return (int)byte1 << 24 | byte2 << 16 | byte3 << 8 | byte4;
        }
        // Returns 0 when the bytes needed by a multi-byte operand run past the data. In that case
        // the cursor has not moved.
        return 0;
    }
    public double ReadReal()
    {
        return 0d;
    }
    public string ReadOperator()
    {
        byte code = this.djs[this.djt];
        if ((int)code > 31)
        {
            throw new ParseException(StringTable.Lookup(-823269457));
        }
        switch ((int)code)
        {
            case 1:
            {
                return StringTable.Lookup(-823271055);
            }

            case 3:
            {
                return StringTable.Lookup(-823271067);
            }

            case 4:
            {
                return StringTable.Lookup(-823271143);
            }

            case 5:
            {
                return StringTable.Lookup(-823271153);
            }

            case 6:
            {
                return StringTable.Lookup(-823271107);
            }

            case 7:
            {
                return StringTable.Lookup(-823271117);
            }

            case 8:
            {
                return StringTable.Lookup(-823271135);
            }

            case 9:
            {
                return StringTable.Lookup(-823271722);
            }

            case 10:
            {
                return StringTable.Lookup(-823270959);
            }

            case 11:
            {
                return StringTable.Lookup(-823270970);
            }

            case 13:
            {
                return StringTable.Lookup(-823271738);
            }

            case 14:
            {
                return StringTable.Lookup(-823270923);
            }

            case 21:
            {
                return StringTable.Lookup(-823270977);
            }

            case 22:
            {
                return StringTable.Lookup(-823270995);
            }

            case 30:
            {
                return StringTable.Lookup(-823269885);
            }

            case 31:
            {
                return StringTable.Lookup(-823269837);
            }

            // Code 12 is an escape, and the next byte selects the operator. When the escape byte
            // is missing or unknown, the same fallback name is returned as for unknown one-byte
            // codes.
            case 12:
            {
                if (this.djt + 1 < this.djs.qsc())
                {
                    this.djt++;
                    int escapeCode = (int)this.djs[this.djt];
                    switch (escapeCode)
                    {
                        case 0:
                        {
                            return StringTable.Lookup(-823271685);
                        }

                        case 1:
                        {
                            return StringTable.Lookup(-823271702);
                        }

                        case 2:
                        {
                            return StringTable.Lookup(-823271783);
                        }

                        case 6:
                        {
                            return StringTable.Lookup(-823271796);
                        }

                        case 7:
                        {
                            return StringTable.Lookup(-823271807);
                        }

                        case 12:
                        {
                            return StringTable.Lookup(-823269660);
                        }

                        case 16:
                        {
                            return StringTable.Lookup(-823271749);
                        }

                        case 17:
                        {
                            return StringTable.Lookup(-823271769);
                        }

                        case 33:
                        {
                            return StringTable.Lookup(-823271591);
                        }

                        default:
                        {
                            return StringTable.Lookup(-823270276);
                        }
                    }
                }
                return StringTable.Lookup(-823270276);
            }

            default:
            {
                return StringTable.Lookup(-823270276);
            }
        }
    }
}
internal sealed class CommandQueue
{
    protected DocumentContext source;
    protected System.Collections.Generic.Queue<Element2> pending = new System.Collections.Generic.Queue<Element2>();
    public CommandQueue(DocumentContext context)
    {
        this.source = context;
    }
    public bool IsEmpty()
    {
        return this.pending.Count == 0;
    }
    public void Enqueue(Element2 element)
    {
        this.pending.Enqueue(element);
    }
    public Element2 Dequeue()
    {
        return this.pending.Dequeue();
    }
    public Container ReadNextCommand()
    {
        Container container = this.source.iwh();
        TileSplitter splitter = this.source.rav();
        // Queued elements are moved into the container while the splitter accepts them. The first
        // one it rejects stays queued for the next call.
        while (this.pending.Count > 0 && splitter.TrySplit(container, this.pending.Peek()))
        {
            this.Dequeue();
        }
        // An end marker at the front is consumed so that it cannot block the queue.
        if (this.pending.Count > 0 && this.pending.Peek() is EndMarker)
        {
            this.Dequeue();
        }
        // Returns null when nothing was placed into the container, which tells the caller that no
        // command remains.
        if (((Cell)container).cvl() <= 0)
        {
            return null;
        }
        return container;
    }
}
internal sealed class XpsElementMap : System.Collections.Generic.IEnumerable<Aspose.Xps.XpsModel.XpsElement>, System.Collections.IEnumerable
{
    protected readonly DocumentContext2 context;
    protected readonly System.Xml.XmlElement element;
    private System.Collections.Generic.IDictionary<string, Aspose.Xps.XpsModel.XpsElement> elements = new System.Collections.Generic.Dictionary<string, Aspose.Xps.XpsModel.XpsElement>();
    internal XpsElementMap(DocumentContext2 context)
    {
        this.context = context;
    }
    internal void ParseElements(System.Xml.XmlElement parent)
    {
        foreach (object child in parent)
        {
            System.Xml.XmlElement node = child as System.Xml.XmlElement;
            if (node != null)
            {
                string key = node.Attributes[StringTable.Lookup(-823205530)] != null ? node.Attributes[StringTable.Lookup(-823205530)].Value : null;
                // Every child element must carry the key attribute. A missing or empty key throws,
                // even for element kinds that are not otherwise handled.
                if (System.String.IsNullOrEmpty(key))
                {
                    throw new System.ArgumentException(string.Format(StringTable.Lookup(-823205606), node.Name));
                }
                Aspose.Xps.XpsModel.XpsElement item = null;
                string name = node.LocalName;
                if (name == StringTable.Lookup(-823205819))
                {
                    AffineMatrix2 matrix = Aspose.Xps.XpsModel.XpsMatrix.ParseMatrix(node, this.context);
                    if (matrix == null)
                    {
                        throw new System.ArgumentException(string.Format(StringTable.Lookup(-823205606), key));
                    }
                    item = new Aspose.Xps.XpsModel.XpsMatrix(this.context, matrix.rta(), matrix.rtd(), matrix.rte(), matrix.rtf(), matrix.rtg(), matrix.rth());
                }
                else if (name == StringTable.Lookup(-823221081))
                {
                    item = new Aspose.Xps.XpsModel.XpsPathGeometry(node, this.context);
                }
                else if (name == StringTable.Lookup(-823305125) || name == StringTable.Lookup(-823305099) || name == StringTable.Lookup(-823225340) || name == StringTable.Lookup(-823304386) || name == StringTable.Lookup(-823220887))
                {
                    item = Aspose.Xps.XpsModel.XpsBrush.ozq(node, this.context);
                }
                // Element kinds not recognized here are skipped silently. A key that appears twice
                // makes Dictionary.Add throw.
                if (item != null)
                {
                    item.pan(key);
                    this.elements.Add(key, item);
                }
            }
        }
    }
    internal bool TryGetElement(string key, out Aspose.Xps.XpsModel.XpsElement element)
    {
        element = null;
        // The method returns false early on an empty map without looking up the key.
        if (this.elements.Count == 0)
        {
            return false;
        }
        return this.elements.TryGetValue(key, out element);
    }
    internal void AddElement(string key, Aspose.Xps.XpsModel.XpsElement element)
    {
        this.elements.Add(key, element);
    }
    public System.Collections.Generic.IEnumerator<Aspose.Xps.XpsModel.XpsElement> GetEnumerator()
    {
        return this.elements.Values.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
internal sealed class Format0Encoding : CmapSubtable
{
    protected Format0Encoding(ByteSource data, FontLoadOptions options) : base(data, 0, options)
    {
    }
    public override int GetGlyph(int code)
    {
        // Format 0 maps only codes 0 to 255, and codes outside that range get the fallback glyph.
        // The glyph id is a byte stored after a 6-byte header, so code 65 is read at offset 71.
        if (code < 0 || code > 255)
        {
            return FontConstants.fcr;
        }
        return ixi.ruu(code + 6);
    }
    public override int GetTableSize()
    {
        return ixi.mkz(4);
    }
    public override EnumeratorBase<int> CreateEnumerator()
    {
        return new Format0Encoding.Format0Enumerator();
    }
    internal sealed class Format0Subtable : CmapSubtable.CmapSubtableBase
    {
        /// <summary>
        /// The subtable is sliced to the length stored at offset+2.
        /// </summary>
        internal Format0Subtable(BigEndianWriter data, int offset, FontLoadOptions options) : base(data == null ? null : (BigEndianWriter)data.csw(offset, data.mkz(offset + 2)), CmapFormat.Format0, options)
        {
        }
        internal Format0Subtable(ByteSource data, int offset, FontLoadOptions options) : base(data == null ? null : (ByteSource)data.csw(offset, data.mkz(offset + 2)), CmapFormat.Format0, options)
        {
        }
    }
    internal sealed class Format0Enumerator : EnumeratorBase<int>
    {
        private int current;
        public Format0Enumerator()
        {
        }
        protected static int byteLimit = 255;
    }
}
