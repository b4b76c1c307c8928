/*
 * Forward-only wrapper that passes reads and writes to an outer stream while a ByteOffsetTable
 * records the bytes moved. An optional limit caps how many bytes reads can return. -99 marks "no
 * limit", and the public constructors that take a limit reject negative values, so -99 cannot be
 * passed in explicitly. Seeking, setting the position and changing the length all throw
 * NotSupportedException.
 */
using System;
using System.IO;

/// <summary>
/// Stream wrapper that counts the bytes passing through and can cap reads at a limit.
/// </summary>
internal sealed class LimitedStream : Stream, IDisposable
{
	private Stream outer;
	private ByteOffsetTable table;
	private bool leaveOpen;
	/// <summary>
	/// -99 means unlimited, and every check compares against this exact value.
	/// </summary>
	private long limit = -99;

	public LimitedStream(Stream outer) : this(true, -99L, outer)
	{
	}

	/// <summary>
	/// Constructors without a leaveOpen argument default it to true, so closing this stream leaves
	/// the outer one open.
	/// </summary>
	public LimitedStream(Stream outer, bool leaveOpen) : this(leaveOpen, -99L, outer)
	{
	}

	public LimitedStream(Stream outer, long limit) : this(true, limit, outer)
	{
		// This check runs after the chained constructor has stored the limit, but the exception
		// still prevents the object from being returned.
		if (limit < 0L)
		{
			throw new ArgumentException(StringTable.Lookup(-823350512));
		}
	}

	public LimitedStream(Stream outer, long limit, bool leaveOpen) : this(leaveOpen, limit, outer)
	{
		if (limit < 0L)
		{
			throw new ArgumentException(StringTable.Lookup(-823350512));
		}
	}

	private LimitedStream(bool leaveOpen, long limit, Stream outer)
	{
		this.outer = outer;
		this.table = new ByteOffsetTable();
		this.limit = limit;
		this.leaveOpen = leaveOpen;
	}

	#region public methods

	public long TotalBytes()
	{
		return table.GetPosition();
	}

	public int TotalOperations()
	{
		return table.GetByteOffset();
	}

	public bool IsLeaveOpen()
	{
		return leaveOpen;
	}

	public void SetLeaveOpen(bool leaveOpen)
	{
		this.leaveOpen = leaveOpen;
	}

	#endregion

	#region Stream read-write methods

	public override int Read(byte[] buffer, int offset, int count)
	{
		int actuallyCountTobeRead = count;
		if (limit != -99L)
		{
			// Once the limit is reached, reads report end of stream without touching the outer
			// stream.
			if (table.GetPosition() >= limit)
			{
				return 0;
			}

			long restOfLimits = limit - table.GetPosition();
			// With limit 100, 90 bytes already read and count 50, only 10 bytes are requested.
			if (restOfLimits < count)
			{
				actuallyCountTobeRead = (int)restOfLimits;
			}
		}

		int result = outer.Read(buffer, offset, actuallyCountTobeRead);
		if (result > 0)
		{
			// Only bytes actually returned are recorded, so a short read advances the count by its
			// real size.
			table.UpdatePosition(buffer, offset, result);
		}

		return result;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		// Writes are recorded but never limited.
		if (count > 0)
		{
			table.UpdatePosition(buffer, offset, count);
		}
		outer.Write(buffer, offset, count);
	}

	#endregion

	#region Stream properities

	public override bool CanRead
	{
		get { return outer.CanRead; }
	}
	public override bool CanSeek
	{
		get { return false; }
	}
	public override bool CanWrite
	{
		get { return outer.CanWrite; }
	}
	public override void Flush()
	{
		outer.Flush();
	}
	public override long Length
	{
		get
		{
			// With a limit set, Length reports the limit even if the outer stream holds fewer
			// bytes.
			if (limit == -99L)
			{
				return outer.Length;
			}
			else
			{
				return limit;
			}
		}
	}
	public override long Position
	{
		get
		{
			// The position comes from the table, not from the outer stream.
			return table.GetPosition();
		}
		set
		{
			throw new NotSupportedException();
		}
	}
	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	#endregion

	public void Dispose()
	{
		Close();
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	/// <summary>
	/// Closes the current LimitedStream
	/// </summary> 
	public override void Close()
	{
		base.Close();
		// The outer stream is closed only when leaveOpen is false.
		if (!leaveOpen)
		{
			outer.Close();
		}
	}
}
