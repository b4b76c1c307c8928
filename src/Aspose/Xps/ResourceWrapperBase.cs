/*
 * Provides an abstract GlyphRecord subclass that keeps an optional second ByteSource and an
 * integer set by subclasses. It also provides a nested abstract base over
 * GlyphRecord.HandleOwnerBase that likewise keeps an optional ByteSource. Each constructor
 * forwards its source, writer or integer to the base and stores the extra handle, which stays null
 * in overloads that take none.
 */
namespace Aspose.Xps;


abstract class ResourceWrapperBase : GlyphRecord
{

	private ByteSource handle;

	private int extraValue;

	protected ResourceWrapperBase(ByteSource source, ByteSource handle) : base(source)
	{
		this.handle = handle;
	}

	protected ResourceWrapperBase(ByteSource source) : this(source, null)
	{
	}

	/// <summary>
	/// source.Slice runs before any base constructor, so a null source throws NullReferenceException;
	/// the wrapper gets no handle.
	/// </summary>
	protected ResourceWrapperBase(ByteSource source, int offset, int length) : this(source.Slice(offset, length))
	{
	}

	protected ByteSource GetHandle()
	{
		return handle;
	}

	/// <summary>
	/// Virtual, so subclasses may compute the value instead; the stored field is zero until
	/// SetExtraValue runs.
	/// </summary>
	public virtual int GetExtraValue()
	{
		return extraValue;
	}

	protected void SetExtraValue(int value)
	{
		extraValue = value;
	}

	internal abstract class ChildWrapperBase : GlyphRecord.HandleOwnerBase
	{
		private ByteSource childHandle;

		protected ChildWrapperBase(BigEndianWriter writer, ByteSource handle) : base(writer)
		{
			childHandle = handle;
		}

		protected ChildWrapperBase(ByteSource source, ByteSource handle) : base(source)
		{
			childHandle = handle;
		}

		protected ChildWrapperBase(BigEndianWriter writer) : base(writer)
		{
		}

		protected ChildWrapperBase(ByteSource source) : base(source)
		{
		}

		protected ChildWrapperBase(int value) : base(value)
		{
		}
	}
}
