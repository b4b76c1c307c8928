/*
 * Exposes an inner stream for writing only. The array overload of Write forwards to the inner
 * stream, and Length and the Position getter read from it. Reading, seeking, changing the length
 * and setting Position throw InvalidOperationException.
 */
using System;
using System.IO;

internal class WriteOnlyStreamWrapper : Stream
{
	protected readonly Stream innerStream;
	internal WriteOnlyStreamWrapper(Stream innerStream)
	{
		this.innerStream = innerStream;
	}

	/// <summary>
	/// Flush and Close do nothing, so this wrapper neither flushes nor closes the inner stream; its
	/// owner must handle both.
	/// </summary>
	public override void Flush()
	{
	}

	public override void Close()
	{
	}

	// Operational methods

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new InvalidOperationException();
	}

	public override void SetLength(long length)
	{
		throw new InvalidOperationException();
	}

	public override int ReadByte()
	{
		throw new InvalidOperationException();
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		throw new InvalidOperationException();
	}

	[TableLoad(true)]
	public override void WriteByte(byte value)
	{
		throw new InvalidOperationException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		innerStream.Write(buffer, offset, count);
	}

	// Properties

	public override bool CanRead
	{
		get
		{
			return false;
		}
	}
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return true;
		}
	}

	public override long Length
	{
		get
		{
			return innerStream.Length;
		}
	}
	public override long Position
	{
		get
		{
			return innerStream.Position;
		}
		set
		{
			throw new InvalidOperationException();
		}
	}
}
