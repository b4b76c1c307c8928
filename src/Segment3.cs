/*
 * Abstract base for a segment over a ByteSource, with header words read through BinaryBuffer.
 * Create reads the word at index to choose a subclass: a negative word gives a composite segment,
 * and any other word gives a simple one. The constructors cache the word at offset 0 as the base
 * offset. Subclasses supply Prepare, which runs before every GetExtraValue.
 */
using System.Text;

internal abstract class Segment3 : Aspose.Xps.ResourceWrapperBase
{
	#region Inner types

	public abstract class SegmentMarker
	{
		protected SegmentMarker() { }
	}

	public enum SegmentKind
	{
		Simple = 0,
		Composite = 1
	}

	#endregion

	/// <summary>
	/// Volatile so that a stop request set on one thread is seen by others without locking.
	/// </summary>
	protected volatile bool stopRequested;
	private SegmentKind _Kind;
	private int _BaseOffset;

	/// <summary>
	/// Lock object shared with subclasses.
	/// </summary>
	protected object syncRoot = new object();

	protected abstract void Prepare();

	public abstract int ComputeLength();

	public abstract ByteSource GetSource();

	#region Constructors

	protected Segment3(ByteSource source, SegmentKind kind) : base(source)
	{
		_Kind = kind;
		// An empty buffer has no word to read, so the base offset falls back to 0.
		if (BinaryBuffer.Size() == 0)
			_BaseOffset = 0;
		else
			_BaseOffset = BinaryBuffer.ReadFWord(0);
	}

	protected Segment3(ByteSource source, int colorComponentCount, int bitsPerComponent, SegmentKind kind) : base(source, colorComponentCount, bitsPerComponent)
	{
		_Kind = kind;
		if (BinaryBuffer.Size() == 0)
			_BaseOffset = 0;
		else
			_BaseOffset = BinaryBuffer.ReadFWord(0);
	}

	#endregion

	internal static SegmentKind GetKind(ByteSource source, int index, int count)
	{
		// A count of 0 is simple without reading the source, so an empty range never reads at
		// index.
		if (count == 0)
		{
			return SegmentKind.Simple;
		}
		else if (source.ReadFWord(index) >= 0)
		{
			return SegmentKind.Simple;
		}

		return SegmentKind.Composite;
	}

	internal static Segment3 Create(GlyphDataTable reader, ByteSource source, int index, int count)
	{
		SegmentKind kind = GetKind(source, index, count);

		if (kind == SegmentKind.Simple)
		{
			return new PackedIndexTable(source, index, count);
		}
		else
		{
			return new CompositeSegment(source, index, count);
		}
	}

	/// <summary>
	/// Prepare runs first so the subclass has its state ready before the base value is read.
	/// </summary>
	public override int GetExtraValue()
	{
		Prepare();
		return base.GetExtraValue();
	}

	public SegmentKind Kind()
	{
		return _Kind;
	}

	public int BaseOffset()
	{
		return _BaseOffset;
	}

	public int ValueAt2()
	{
		return BinaryBuffer.ReadFWord(2);
	}

	public int ValueAt6()
	{
		return BinaryBuffer.ReadFWord(6);
	}

	public int ValueAt4()
	{
		return BinaryBuffer.ReadFWord(4);
	}

	public int ValueAt8()
	{
		return BinaryBuffer.ReadFWord(8);
	}

	public string Summary()
	{
		return this.Describe(0);
	}

	/// <summary>
	/// Builds one line such as "Composite: -1 x 10 x 20, 30, 40]" followed by a newline, with the
	/// kind printed by name. The values come from offsets 0, 2, 4, 6 and 8 in that order.
	/// </summary>
	public string Describe(int level)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(this.Kind());
		sb.Append(": ");
		sb.Append(this.BaseOffset());
		sb.Append(" x ");
		sb.Append(this.ValueAt2());
		sb.Append(" x ");
		sb.Append(this.ValueAt4());
		sb.Append(", ");
		sb.Append(this.ValueAt6());
		sb.Append(", ");
		sb.Append(this.ValueAt8());
		sb.Append(']');
		sb.Append('\n');
		return sb.ToString();
	}
}
