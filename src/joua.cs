using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class BlockTransform
{
	private byte[] key;

	private byte[] iv;

	internal BlockTransform(byte[] key, byte[] iv)
	{
		this.key = key;
		this.iv = iv;
	}

	internal void Transform(byte[] input, byte[] output)
	{
		CipherCore.hjb(this.key, this.iv, input, output);
	}
}
internal class RenderState
{
	private RenderState parent;

	public RenderState(RenderState parent)
	{
		this.parent = parent;
	}

	public RenderState GetParent()
	{
		return this.parent;
	}

	public virtual void Draw(FontInfo font, Color2 foreground, Color2 background, PointF location, string text, SizeF size, float lineWidth, string clip)
	{
	}

	public virtual void Draw(PointF first, PointF second, PointF third, PointF fourth)
	{
	}

	public virtual void Draw(PointF location, string text)
	{
	}

	public virtual void Draw(SizeF size, PointF location, byte[] data, ImageData image, string clip)
	{
	}

	public virtual void Draw(List<PointF> points)
	{
	}

	public virtual void Draw(PointF location, string text, SizeF size, bool flag)
	{
	}

	public virtual void Draw(PointF location, string text, List<string> items, int selectedIndex, RectangleF bounds)
	{
	}

	public virtual void Draw(PointF location, string text, bool flag, RectangleF bounds)
	{
	}

	public virtual void Draw(PointF location, SizeF size, float startAngle, float sweepAngle)
	{
	}

	public virtual void Draw(RenderScope2 scope)
	{
	}

	public virtual void Draw(PointF location, string text, int index)
	{
	}
}
internal sealed class CountingStream : Stream
{
	private Stream inner;

	private long bytesWritten;

	private long bytesRead;

	public CountingStream(Stream inner)
	{
		this.inner = inner;
	}

	public long GetBytesWritten()
	{
		return this.bytesWritten;
	}

	/// <summary>
	/// Takes back a count of written bytes from this stream and from any counting stream it wraps,
	/// so nested counters stay in step; going below zero throws.
	/// </summary>
	public void Unwrite(long count)
	{
		this.bytesWritten -= count;
		if (this.bytesWritten < 0L)
		{
			throw new InvalidOperationException();
		}
		if (this.inner is CountingStream)
		{
			((CountingStream)this.inner).Unwrite(count);
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int result = this.inner.Read(buffer, offset, count);
		this.bytesRead += result;
		return result;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		this.inner.Write(buffer, offset, count);
		// Counted only after the inner write returns, so a failed write does not add to the total.
		this.bytesWritten += count;
	}

	public override bool CanRead
	{
		get
		{
			return this.inner.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return this.inner.CanSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return this.inner.CanWrite;
		}
	}

	public override void Flush()
	{
		this.inner.Flush();
	}

	public override long Length
	{
		get
		{
			return this.inner.Length;
		}
	}

	public override long Position
	{
		get
		{
			return this.inner.Position;
		}
		set
		{
			this.inner.Seek(value, SeekOrigin.Begin);
		}
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		return this.inner.Seek(offset, origin);
	}

	public override void SetLength(long value)
	{
		this.inner.SetLength(value);
	}
}
internal sealed class GlyphOffsetTable : BinaryReaderBase
{
	private HeadTable.LocaFormat format;

	private int glyphCount;

	private GlyphOffsetTable(FontDataSource source, ByteSource data, HeadTable.LocaFormat format, int glyphCount) : base(source, data)
	{
		this.format = format;
		this.glyphCount = glyphCount;
	}

	public HeadTable.LocaFormat GetFormat()
	{
		return this.format;
	}

	public int GetGlyphCount()
	{
		return this.glyphCount;
	}

	public int GetOffset(int glyphIndex)
	{
		if (glyphIndex < 0 || glyphIndex >= this.glyphCount)
		{
			throw new IndexOutOfRangeException(StringTable.Lookup(-823327037));
		}
		return this.ReadOffset(glyphIndex);
	}

	public int GetLength(int glyphIndex)
	{
		if (glyphIndex < 0 || glyphIndex >= this.glyphCount)
		{
			throw new IndexOutOfRangeException(StringTable.Lookup(-823327037));
		}
		// Length is the gap to the next offset, so a glyph with no outline has length zero.
		return this.ReadOffset(glyphIndex + 1) - this.ReadOffset(glyphIndex);
	}

	public int GetOffsetCount()
	{
		return this.glyphCount + 1;
	}

	/// <summary>
	/// Accepts index equal to glyphCount because the table holds one more offset than glyphs; the
	/// final one closes the last glyph's length.
	/// </summary>
	public int ReadOffset(int index)
	{
		if (index > this.glyphCount)
		{
			throw new IndexOutOfRangeException();
		}
		if (this.format == HeadTable.LocaFormat.Short)
		{
			// Short-format entries are stored halved, so they are doubled back into byte offsets.
			return 2 * BinaryBuffer.mkz(index * 2);
		}
		return BinaryBuffer.mlc(index * 4);
	}

	public EnumeratorBase<int> CreateEnumerator()
	{
		return new OffsetEnumerator(this);
	}

	internal sealed class OffsetTableBuilder : BinaryReaderBase.GlyphSlot
	{
		private List<int> offsets;

		private HeadTable.LocaFormat format = HeadTable.LocaFormat.Long;

		private int lastGlyph = -1;

		private OffsetTableBuilder(FontDataSource source, BigEndianWriter writer) : base(source, writer)
		{
		}

		private OffsetTableBuilder(FontDataSource source, ByteSource data) : base(source, data)
		{
		}
	}

	private sealed class OffsetEnumerator : EnumeratorBase<int>
	{
		private int position;

		private GlyphOffsetTable table;

		public OffsetEnumerator(GlyphOffsetTable table)
		{
			this.table = table;
		}
	}
}
internal sealed class Angle
{
	private double value;

	public Angle()
	{
		this.value = 0.0;
	}

	public Angle(double value)
	{
		this.value = value;
	}

	public static Angle Create(double value)
	{
		Angle angle = new Angle(value);
		angle.Normalize();
		return angle;
	}

	public static Angle FromRadians(double value)
	{
		return new Angle(UnitConverter.DegreesToSixtyThousandths(value));
	}

	public bool IsEqualTo(Angle other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == other)
		{
			return true;
		}
		return other.value.Equals(this.value);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		// Matches only the exact type, so Equals stays symmetric.
		if (obj.GetType() != typeof(Angle))
		{
			return false;
		}
		return this.IsEqualTo((Angle)obj);
	}

	public override int GetHashCode()
	{
		return this.value.GetHashCode();
	}

	/// <summary>
	/// Brings the value into the range 0 to one full circle; the modulo runs only above a full
	/// circle, and the loop then lifts negative values.
	/// </summary>
	private void Normalize()
	{
		double fullCircle = UnitConverter.DegreesToSixtyThousandths(360.0);
		if (Math.Abs(this.value) > fullCircle)
		{
			this.value %= fullCircle;
		}
		while (this.value < 0.0)
		{
			this.value += fullCircle;
		}
	}

	public double GetDegrees()
	{
		return this.value;
	}

	public double GetRadians()
	{
		return UnitConverter.SixtyThousandthsToAngle(this.GetDegrees());
	}

	public double GetGradians()
	{
		return UnitConverter.SixtyThousandthsToDegrees(this.GetDegrees());
	}
}
internal sealed class VectorMagnitude : IInterpolator
{
	public VectorMagnitude()
	{
	}

	public double Interpolate(double x, double y, double z)
	{
		return Math.Sqrt(x * x + y * y + z * z);
	}
}
internal sealed class Sha256Hash : HashAlgorithm
{
	private byte[] buffer;

	private int bufferLength;

	private long processedLength;

	private uint[] state = new uint[8]
	{
		1779033703u,
		3144134277u,
		1013904242u,
		2773480762u,
		1359893119u,
		2600822924u,
		528734635u,
		1541459225u
	};

	public Sha256Hash()
	{
		base.HashSizeValue = 256;
		Initialize();
	}

	private static uint[] roundConstants = new uint[64]
	{
		1116352408u,
		1899447441u,
		3049323471u,
		3921009573u,
		961987163u,
		1508970993u,
		2453635748u,
		2870763221u,
		3624381080u,
		310598401u,
		607225278u,
		1426881987u,
		1925078388u,
		2162078206u,
		2614888103u,
		3248222580u,
		3835390401u,
		4022224774u,
		264347078u,
		604807628u,
		770255983u,
		1249150122u,
		1555081692u,
		1996064986u,
		2554220882u,
		2821834349u,
		2952996808u,
		3210313671u,
		3336571891u,
		3584528711u,
		113926993u,
		338241895u,
		666307205u,
		773529912u,
		1294757372u,
		1396182291u,
		1695183700u,
		1986661051u,
		2177026350u,
		2456956037u,
		2730485921u,
		2820302411u,
		3259730800u,
		3345764771u,
		3516065817u,
		3600352804u,
		4094571909u,
		275423344u,
		430227734u,
		506948616u,
		659060556u,
		883997877u,
		958139571u,
		1322822218u,
		1537002063u,
		1747873779u,
		1955562222u,
		2024104815u,
		2227730452u,
		2361852424u,
		2428436474u,
		2756734187u,
		3204031479u,
		3329325298u
	};

	public override void Initialize()
	{
		state = new uint[8]
		{
			1779033703u,
			3144134277u,
			1013904242u,
			2773480762u,
			1359893119u,
			2600822924u,
			528734635u,
			1541459225u
		};
		processedLength = 0L;
		bufferLength = 0;
		buffer = new byte[64];
	}

	protected override void HashCore(byte[] data, int offset, int count)
	{
		// Bytes left over from an earlier call are topped up to a full 64-byte block first; if the
		// new data cannot fill it, they are only appended.
		if (bufferLength > 0)
		{
			if (count < 64 - bufferLength)
			{
				Array.Copy(data, offset, buffer, bufferLength, count);
				bufferLength += count;
				return;
			}
			int fill = 64 - bufferLength;
			Array.Copy(data, offset, buffer, bufferLength, fill);
			ProcessBlock(buffer, 0);
			processedLength += 64L;
			bufferLength = 0;
			offset += fill;
			count -= fill;
		}
		int position = 0;
		// Only whole 64-byte blocks are processed straight from the caller's array; the tail is
		// copied into the buffer for the next call or for HashFinal.
		while (position < count - count % 64)
		{
			ProcessBlock(data, offset + position);
			processedLength += 64L;
			position += 64;
		}
		int remainder = count % 64;
		if (remainder != 0)
		{
			// The tail starts at offset + count - remainder, because offset and count were already
			// moved past the bytes used to fill the buffer.
			Array.Copy(data, count - remainder + offset, buffer, 0, remainder);
			bufferLength = remainder;
		}
	}

	protected override byte[] HashFinal()
	{
		return Finish(buffer, 0, bufferLength);
	}

	private void ProcessBlock(byte[] data, int offset)
	{
		uint[] schedule = new uint[64];
		uint a = state[0];
		uint b = state[1];
		uint c = state[2];
		uint d = state[3];
		uint e = state[4];
		uint f = state[5];
		uint g = state[6];
		uint h = state[7];
		uint[] words = ToUInt32BigEndian(data, offset, 64);
		Array.Copy(words, 0, schedule, 0, words.Length);
		for (int i = 16; i < 64; i++)
		{
			// Message schedule expansion: each word from index 16 on mixes words i-2, i-7, i-15
			// and i-16 with rotations written as paired shifts on 32-bit values, so the first
			// sixteen words must already hold the block before this loop runs.
			schedule[i] = (((schedule[i - 2] >> 17) | (schedule[i - 2] << 15)) ^ ((schedule[i - 2] >> 19) | (schedule[i - 2] << 13)) ^ (schedule[i - 2] >> 10)) + schedule[i - 7] + (((schedule[i - 15] >> 7) | (schedule[i - 15] << 25)) ^ ((schedule[i - 15] >> 18) | (schedule[i - 15] << 14)) ^ (schedule[i - 15] >> 3)) + schedule[i - 16];
		}
		for (int j = 0; j < 64; j++)
		{
			// One compression round; the working variables shift down one slot per round, so the
			// assignment order below must stay exactly as written or values are overwritten before
			// they are read.
			uint temp1 = h + (((e >> 6) | (e << 26)) ^ ((e >> 11) | (e << 21)) ^ ((e >> 25) | (e << 7))) + ((e & f) ^ (~e & g)) + roundConstants[j] + schedule[j];
			uint temp2 = (((a >> 2) | (a << 30)) ^ ((a >> 13) | (a << 19)) ^ ((a >> 22) | (a << 10))) + ((a & b) ^ (a & c) ^ (b & c));
			h = g;
			g = f;
			f = e;
			e = d + temp1;
			d = c;
			c = b;
			b = a;
			a = temp1 + temp2;
		}
		// The block result is added into the running state, so state carries across blocks and
		// must be reset by Initialize before a new message.
		state[0] += a;
		state[1] += b;
		state[2] += c;
		state[3] += d;
		state[4] += e;
		state[5] += f;
		state[6] += g;
		state[7] += h;
	}

	private byte[] Finish(byte[] data, int offset, int count)
	{
		Pad(data, offset, count);
		List<byte> list = new List<byte>();
		foreach (uint word in state)
		{
			byte[] bytes = ToBytesBigEndian(new uint[1] { word }, 0, 1);
			list.AddRange(bytes);
		}
		return list.ToArray();
	}

	private void Pad(byte[] data, int offset, int count)
	{
		// Padding must end 8 bytes short of a 64-byte boundary to leave room for the bit length.
		// Example: 10 bytes total gives 56 - 10 = 46 padding bytes, for 64 in all; 60 bytes gives
		// -4, raised to 60, for 128 in all.
		int padding = (int)((count + processedLength) & 0x3F);
		padding = 56 - padding;
		// At least one padding byte is always needed to hold the 0x80 marker, which is why zero
		// also wraps to a full extra block.
		if (padding < 1)
		{
			padding += 64;
		}
		byte[] array = new byte[count + padding + 8];
		Array.Copy(data, offset, array, 0, count);
		array[count] = 128;
		// Length is in bits and counts both whole blocks already processed and the bytes still
		// buffered.
		ulong bitLength = ((ulong)processedLength + (ulong)count) * 8uL;
		Array.Copy(ToBytesBigEndian(new ulong[1] { bitLength }, 0, 1), 0, array, array.Length - 8, 8);
		ProcessBlock(array, 0);
		// When padding pushes past one block, the array is exactly 128 bytes and the second half
		// is a block of its own.
		if (array.Length == 128)
		{
			ProcessBlock(array, 64);
		}
	}

	private static uint[] ToUInt32BigEndian(byte[] data, int offset, int count)
	{
		if (count + offset > data.Length)
		{
			throw new ArgumentException(StringTable.Lookup(-823350431));
		}
		if (count % 4 != 0)
		{
			throw new ArgumentException(StringTable.Lookup(-823350512));
		}
		uint[] array = new uint[count / 4];
		int index = 0;
		int position = offset;
		while (index < array.Length)
		{
			array[index] = (uint)(((data[position++] & 0xFF) << 24) | ((data[position++] & 0xFF) << 16) | ((data[position++] & 0xFF) << 8) | (data[position++] & 0xFF));
			index++;
		}
		return array;
	}

	private static byte[] ToBytesBigEndian(ulong[] values, int offset, int count)
	{
		if (count + offset > values.Length)
		{
			throw new ArgumentException(StringTable.Lookup(-823350521));
		}
		// Keeps count * 8 inside int range for the array size; the uint overload below uses the
		// same limit for count * 4.
		if (count > 268435455)
		{
			throw new ArgumentOutOfRangeException(StringTable.Lookup(-823350313));
		}
		byte[] array = new byte[count * 8];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// Writes the most significant byte first, so 0x0102 becomes ... 01 02 at the end
				// of its 8-byte slot.
				array[(i - offset) * 8 + (7 - j)] = (byte)(values[i] >> (j * 8));
			}
		}
		return array;
	}

	private static byte[] ToBytesBigEndian(uint[] values, int offset, int count)
	{
		if (count + offset > values.Length)
		{
			throw new ArgumentException(StringTable.Lookup(-823350431));
		}
		if (count > 536870911)
		{
			throw new ArgumentOutOfRangeException(StringTable.Lookup(-823350328));
		}
		byte[] array = new byte[count * 4];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				array[(i - offset) * 4 + (3 - j)] = (byte)(values[i] >> (j * 8));
			}
		}
		return array;
	}
}
internal sealed class MergedGeometry : LayerItem
{
	private BnxList shapes;

	private bool merged;

	private object syncRoot = new object();

	public MergedGeometry()
	{
		shapes = new BnxList();
	}

	internal LayerItem CreateMerged()
	{
		LayerItem layer = new LayerItem();
		foreach (IGlyphItem item in Items().eyr())
		{
			layer.Items().eyr().Add(item);
		}
		layer.lqy(MinX());
		layer.UpdateEnvelope(MinY());
		layer.lqy(Envelope());
		layer.lqy(Zoom2());
		layer.lra(OffsetXValue());
		layer.lrb(OffsetYValue());
		return layer;
	}

	public BnxList GetShapes()
	{
		return shapes;
	}

	/// <summary>
	/// The merged buffer is built once, lazily, with a double check under the lock so concurrent
	/// readers do not build it twice; later changes to shapes are not picked up once merged is
	/// true.
	/// </summary>
	internal override ObjectFactory Items()
	{
		if (!merged)
		{
			lock (syncRoot)
			{
				if (!merged)
				{
					// The first pass only sums sizes so every target array can be allocated once
					// at its final length.
					int pointCount = 0;
					int indexCount = 0;
					foreach (ResultPair item in GetShapes())
					{
						pointCount += ((AccumulatorBuffer)item.GetLeft().Items()).mkh;
						indexCount += ((AccumulatorBuffer)item.GetLeft().Items()).mke;
					}
					AccumulatorBuffer target = AccumulatorBuffer.mko();
					target.mki = new double[pointCount];
					target.mkj = new double[pointCount];
					target.mkg = new byte[pointCount];
					target.mkk = new bool[pointCount];
					target.mkl = new bool[pointCount];
					target.mkf = new ushort[indexCount];
					foreach (ResultPair item2 in GetShapes())
					{
						AffineMatrix matrix = item2.GetRight();
						AccumulatorBuffer source = (AccumulatorBuffer)item2.GetLeft().Items();
						for (int i = 0; i < source.mkh; i++)
						{
							// Each point is mapped through its shape's own matrix, so the merged
							// buffer holds points already in shared coordinates.
							matrix.lrm(source.mki[i], source.mkj[i], out double x, out double y);
							target.mki[i + target.mkh] = x;
							target.mkj[i + target.mkh] = y;
							target.mkg[i + target.mkh] = source.mkg[i];
							target.mkk[i + target.mkh] = source.mkk[i];
							target.mkl[i + target.mkh] = source.mkl[i];
						}
						for (int i = 0; i < source.mkf.Length; i++)
						{
							// Indices are moved up by the number of points already copied, since
							// mkh has not yet been increased for this shape. Example: a second
							// shape's index 0 after 5 earlier points becomes 5. The result is cast
							// to ushort, so it wraps if the total passes 65535 points.
							target.mkf[i + target.mke] = (ushort)(target.mkh + source.mkf[i]);
						}
						target.mkh += source.mkh;
						target.mke += source.mke;
					}
					Source = target;
					merged = true;
				}
			}
		}
		return Source;
	}

	internal override void SetSource(ObjectFactory source)
	{
		Source = source;
	}

	protected override LayerItem CreateInstance()
	{
		return new MergedGeometry();
	}

	public override object Clone()
	{
		MergedGeometry clone = base.Clone() as MergedGeometry;
		foreach (ResultPair item in shapes)
		{
			clone.shapes.Add(item);
		}
		// The merged flag is copied along with the shapes, so a clone of a built instance does not
		// rebuild its buffer.
		clone.merged = merged;
		return clone;
	}
}
internal sealed class BoundsBox
{
	public double Left;

	public double Top;

	public double Right;

	public double Bottom;

	public BoundsBox()
	{
		Left = 0.0;
		Top = 0.0;
		Right = 0.0;
		Bottom = 0.0;
	}

	public BoundsBox(double left, double top, double right, double bottom)
	{
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}
}
internal sealed class ItemList : BinaryRecord
{
	private List<LookupTable> tables = new List<LookupTable>();

	internal ItemList(long offset)
		: base(offset)
	{
	}

	public int GetCount()
	{
		return tables.Count;
	}

	public LookupTable this[int index] => tables[index];

	public LookupTable[] ToArray()
	{
		return tables.ToArray();
	}

	internal override void ReadBody(BinaryInput input)
	{
		input.crv(offset);
		// Table offsets are stored relative to this list's own start, so each is added to offset.
		List<ushort> offsets = BinaryRecord.ReadUShortList(input);
		for (int i = 0; i < offsets.Count; i++)
		{
			tables.Add(BinaryRecord.ReadRecord(new LookupTable(offset + offsets[i]), input));
		}
	}
}
internal sealed class RangeCharMap : CharMapBase3
{
	private CharRange[] ranges;

	internal RangeCharMap(ushort platformId, ushort encodingId, Header header)
		: base(platformId, encodingId, header)
	{
	}

	internal override void ReadRanges(BinaryInput input)
	{
		// The first two values read are skipped; only the count and the ranges after them are
		// kept.
		input.plc();
		input.plc();
		uint count = input.plc();
		List<CharRange> list = new List<CharRange>();
		for (uint i = 0; i < count; i++)
		{
			CharRange range = new CharRange();
			range.StartCode = input.plc();
			range.EndCode = input.plc();
			range.StartGlyph = input.plc();
			list.Add(range);
		}
		ranges = list.ToArray();
		base.ReadRanges(input);
	}

	public override int GetGlyphIndex(char ch)
	{
		for (int i = 0; i < ranges.Length; i++)
		{
			if (ch >= ranges[i].StartCode && ch <= ranges[i].EndCode)
			{
				// Glyph index is the range's first glyph plus the offset into the range. Example:
				// range 65..90 starting at glyph 10 maps 67 to 12.
				return (int)ranges[i].StartGlyph + ch - (int)ranges[i].StartCode;
			}
			// Stops early once the character lies before a range, which only works if ranges are
			// sorted by start code; otherwise the search falls through to glyph 0.
			if (ch < ranges[i].EndCode && ch < ranges[i].StartCode)
			{
				break;
			}
		}
		return 0;
	}

	public override List<uint> GetCodePoints()
	{
		List<uint> list = new List<uint>();
		for (int i = 0; i < ranges.Length; i++)
		{
			CharRange range = ranges[i];
			uint startCode = range.StartCode;
			uint endCode = range.EndCode;
			// If a range ends at uint.MaxValue this loop never ends, because code wraps back to
			// zero.
			for (uint code = startCode; code <= endCode; code++)
			{
				list.Add(code);
			}
		}
		return list;
	}

	private sealed class CharRange
	{
		public uint StartCode;

		public uint EndCode;

		public uint StartGlyph;
	}
}
internal sealed class EntryWriter : ContentWriter2
{
	private short streamId;

	private short nextId = 1;

	private List<Descriptor> entries = new List<Descriptor>();

	public EntryWriter(PackageContext context, short streamId)
		: base(context)
	{
		this.streamId = streamId;
	}

	public void AddEntry(short kind, AffineMatrix2 transform, string name)
	{
		AddEntry(kind, transform, name, false);
	}

	public void AddEntry(short kind, AffineMatrix2 transform, string name, bool flag)
	{
		// Ids start at 1 and go up by one per entry in the order added; short wraps after 32767
		// entries.
		Descriptor item = new Descriptor(kind, transform, nextId++, name, flag);
		entries.Add(item);
	}

	public void WriteContent()
	{
		// Everything between BeginBlock and EndBlock is counted in the block's length prefix, so
		// the terminator chunks must be written before EndBlock.
		LengthPrefixWriter block = new LengthPrefixWriter(rwo());
		block.BeginBlock();
		this.mus().kza(streamId);
		this.mus().kza(1);
		ObjectWriter writer = new ObjectWriter(rwo());
		foreach (Descriptor item in entries)
		{
			writer.osc(item);
		}
		this.mus().kyz(DataChunk.Terminator, 0);
		this.mus().kyz(DataChunk.None, 0);
		block.EndBlock(DataChunk.EntryBlock);
	}

	public short GetStreamId()
	{
		return streamId;
	}
}
internal sealed class Placeholder
{
	public Placeholder()
	{
	}
}
internal static class Symbols
{
	public static readonly string Bullet = char.ToString('∙');

	public static readonly string Degree = char.ToString('°');
}
internal static class XpsTagReader
{
	public static object GetTag(XpsDocument document)
	{
		object result = null;
		if (document != null)
		{
			result = document.smi();
		}
		return result;
	}

	public static ObjectKind GetValue(XpsDocument document)
	{
		return UnwrapValue(GetTag(document));
	}

	public static ObjectKind UnwrapValue(object value)
	{
		ObjectKind result = ObjectKind.None;
		ValueHolder holder = value as ValueHolder;
		// A holder counts only when its Index matches its own hash code mixed with these
		// constants; any other object yields ObjectKind.None.
		if (holder != null && (holder.GetHashCode() ^ 123593839 ^ 4631425 ^ 14722948) == holder.Index)
		{
			result = (ObjectKind)holder.First;
		}
		return result;
	}

	public static BytePayload UnwrapBytes(object value)
	{
		ValueHolder holder = value as ValueHolder;
		BytePayload result = null;
		if (holder != null && (holder.GetHashCode() ^ 123593839 ^ 4631425 ^ 14722948) == holder.Index)
		{
			object[] array = holder.Second as object[];
			ObjectKind kind = (ObjectKind)holder.First;
			// Bytes are returned only for a byte-array kind whose first element is a byte array;
			// anything else gives null.
			if (array != null && array.Length != 0 && kind == ObjectKind.ByteArray && array[0] is byte[])
			{
				result = new BytePayload();
				result.Bytes = (byte[])array[0];
			}
		}
		return result;
	}
}
internal sealed class SvgWriter : ElementVisitor
{
	private RenderState state = new TextGraphicsWriter(null);

	public SvgWriter()
	{
	}

	public void Save(ContentNode node, string path)
	{
		// The content is rendered into memory before the target file is touched, so a rendering
		// failure leaves any existing file alone.
		node.Render(this);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
		// UTF8Encoding(true) asks for a byte order mark, but GetBytes never emits one, so the file
		// is written without it.
		byte[] bytes = new UTF8Encoding(true).GetBytes(state.ToString());
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public override void Enter(TextBlock2 element)
	{
		state.Draw(element.GetContainer(), element.GetStartAnchor(), element.GetEndAnchor(), element.GetLocation(), element.GetText(), element.GetSize(), element.GetLineWidth(), FormatClip(element.GetTextFormat()));
	}

	public override void Enter(Polyline element)
	{
		state.Draw(element.GetPoints());
	}

	public override void Enter(QuadPath element)
	{
		ControlPointSet quad = element.GetQuad();
		state.Draw(quad.msx(), quad.msy(), quad.msz(), quad.mta());
	}

	public override void Enter(LineElement element)
	{
		state.Draw(element.lax(), element.rmw());
	}

	public override void Enter(LabeledPoint2 element)
	{
		state.Draw(element.GetLocation(), element.GetLabel(), element.GetIndex());
	}

	public override void Enter(ArcOperation element)
	{
		state.Draw(element.sip(), element.siq(), element.rxh(), element.rxi(), element.dji());
	}

	public override void Enter(CheckBoxData element)
	{
		state.Draw(element.sip(), element.siq(), element.sir(), element.dji());
	}

	public override void Enter(ResourceEntry4 element)
	{
		state.Draw(element.sip(), element.siq(), element.qim(), element.fuc());
	}

	public override void Enter(GlyphPath element)
	{
		// Each group opens a nested scope; the matching Leave hands it to its parent and then pops
		// it, so every Enter must be paired with a Leave.
		state = new RenderScope2(state);
		if (element.GetBrush() != null)
		{
			FontSource2 source = element.GetBrush().GetBrush();
			(state as RenderScope2).dsl(new Pen(((BrushSource)source).GetColor().ToColor()));
		}
	}

	public override void Enter(AppearanceStream element)
	{
		state = new RenderScope2(state);
		(state as RenderScope2).dsl((element.lhe() == null) ? string.Empty : element.lhe().pst());
	}

	public override void Leave(AppearanceStream element)
	{
		// The finished scope is drawn into its parent before it is popped, so children appear
		// inside the parent's output.
		state.GetParent().Draw(state as RenderScope2);
		state = state.GetParent();
	}

	public override void Leave(GlyphPath element)
	{
		state.GetParent().Draw(state as RenderScope2);
		state = state.GetParent();
	}

	public override void Enter(ImageTile element)
	{
		state.Draw(element.quj(), element.qui(), element.qul(), element.qun(), FormatClip(element.quo()));
	}

	private static string FormatClip(ClipRegion clip)
	{
		if (clip != null)
		{
			return clip.pst();
		}
		return string.Empty;
	}
}
internal sealed class ColorTableEncoder
{
	public ColorTableEncoder()
	{
	}

	private static int HeaderSize = 8;

	private static int EntrySize = 2;

	public BigEndianWriter Encode(CharMapTable table)
	{
		SampleTable samples = (SampleTable)table.FindGlyph(CodePointIds.klh);
		WidthTable widths = (WidthTable)table.FindGlyph(CodePointIds.kkl);
		Metadata metadata = (Metadata)table.FindGlyph(CodePointIds.kkm);
		int unitsPerEm = ((HeadTable)table.FindGlyph(CodePointIds.kkj)).hcu();
		int recordCount = samples.lfc();
		int columnCount = metadata.oma();
		BitPacker packer = new BitPacker();
		for (int i = 0; i < recordCount; i++)
		{
			int size = samples.lfb(i);
			for (int j = 0; j < columnCount; j++)
			{
				// Expected value, rounded, in 26.6 fixed point: size times width over units per
				// em, scaled by 64 with rounding, then brought back by 64 with rounding. Example:
				// size 12, width 500, 1000 units gives (384000+500)/1000 = 384, then (384+32)/64 =
				// 6.
				int expected = ((64 * size * widths.mzn(j) + unitsPerEm / 2) / unitsPerEm + 32) / 64;
				// Only the difference from the expected value is packed, so values that match the
				// width exactly store as zero.
				int value = samples.lfb(i, j) - expected;
				packer.ccr(value);
			}
		}
		// Called once after all values so the packer can finish its last partial unit before phh
		// returns the bytes.
		packer.ccq();
		byte[] array = packer.phh();
		// Layout: an 8-byte header, then two bytes per record, then the packed bytes.
		BigEndianWriter writer = BigEndianWriter.nzm(array.Length + HeaderSize + EntrySize * recordCount);
		writer.nzn(0, 0);
		writer.nzn(2, recordCount);
		writer.nzo(4, (long)samples.lfd());
		for (int k = 0; k < recordCount; k++)
		{
			writer.nzm(HeaderSize + EntrySize * k, (byte)samples.lfb(k));
			writer.nzm(HeaderSize + EntrySize * k + 1, (byte)samples.lfc(k));
		}
		writer.nzm(HeaderSize + EntrySize * recordCount, array);
		return writer;
	}
}
