/*
 * Wraps another stream, passing reads, writes, seeks and length through to it while keeping
 * running totals of bytes read and written. Unwrite lowers the written total, and when the inner
 * stream is itself a CountingStream it lowers that one's total too, so nested counters stay in
 * step. Seeking never changes either total.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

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
		// Adds the bytes the inner stream actually returned, which can be fewer than requested, or
		// 0 at the end.
		this.bytesRead += result;
		return result;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		this.inner.Write(buffer, offset, count);
		// Added only after the inner write returns, so a write that throws is not counted.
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
			// The setter goes through Seek from the start rather than the inner Position property.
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
