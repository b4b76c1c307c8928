/*
 * Compresses written bytes into runs and literal blocks before passing them to the wrapped stream.
 * Write scans the bytes with a small state machine. A literal block is written as a header of
 * length − 1 followed by its bytes, and a run as a header of 257 − length followed by its one
 * byte. Every block covers between 1 and 128 bytes, and runs cover at least 2.
 */
using System;
using System.IO;

internal sealed class RunLengthStream : WriteOnlyStreamWrapper
{
	/// <summary>
	/// Start means no byte is held; Pending holds the previous byte on its own; Literal is
	/// collecting unequal bytes; Run counts repeats of the previous byte.
	/// </summary>
	private enum State
	{
		Start,
		Pending,
		Literal,
		Run
	}

	internal RunLengthStream(Stream stream) : base(stream)
	{
	}

	/// <summary>
	/// Each call is encoded on its own, since no state survives between calls. The end marker 128
	/// is written once, when the stream is closed.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		byte[] literal = new byte[128];
		int length = 0;
		int current = 0;
		int previous = 0;
		RunLengthStream.State state = RunLengthStream.State.Start;
		// For A A A B C: the first A is held, the second starts a run of 2, the third makes it 3,
		// B writes 254 A and is held, C moves B into the literal, and the end adds C and writes 1
		// B C.
		for (int i = 0; i < count; i++)
		{
			int index = offset + i;
			current = (int)buffer[index];
			if (state != RunLengthStream.State.Start)
			{
				previous = (int)buffer[index - 1];
			}
			switch (state)
			{
			case RunLengthStream.State.Start:
				state = RunLengthStream.State.Pending;
				length = 0;
				break;
			case RunLengthStream.State.Pending:
				if (current == previous)
				{
					state = RunLengthStream.State.Run;
					length = 2;
				}
				else
				{
					state = RunLengthStream.State.Literal;
					literal[0] = (byte)previous;
					length = 1;
				}
				break;
			case RunLengthStream.State.Literal:
				if (current == previous)
				{
					WriteLiteral(literal, length);
					state = RunLengthStream.State.Run;
					length = 2;
				}
				else
				{
					literal[length] = (byte)previous;
					length++;
					if (length == 128)
					{
						WriteLiteral(literal, length);
						state = RunLengthStream.State.Pending;
						length = 0;
					}
				}
				break;
			case RunLengthStream.State.Run:
				if (current != previous)
				{
					WriteRun(previous, length);
					state = RunLengthStream.State.Pending;
					length = 0;
				}
				else
				{
					length++;
					if (length == 128)
					{
						WriteRun(current, length);
						// After a full 128-byte run no byte is held, so the next byte starts fresh
						// instead of being compared with the run's byte.
						state = RunLengthStream.State.Start;
					}
				}
				break;
			default:
				throw new InvalidOperationException(StringTable.Lookup(-823312124));
			}
		}
		switch (state)
		{
		case RunLengthStream.State.Start:
			break;
		case RunLengthStream.State.Pending:
		case RunLengthStream.State.Literal:
			// The last byte is never added inside the loop, so it is appended here before the
			// final literal is written.
			literal[length] = (byte)current;
			length++;
			WriteLiteral(literal, length);
			break;
		case RunLengthStream.State.Run:
			WriteRun(current, length);
			break;
		default:
			throw new InvalidOperationException(StringTable.Lookup(-823312124));
		}
	}

	public override void Close()
	{
		if (!ended)
		{
			ended = true;
			innerStream.WriteByte(128);
		}
		base.Close();
	}

	private bool ended;

	private void WriteLiteral(byte[] data, int length)
	{
		innerStream.WriteByte((byte)(length - 1));
		innerStream.Write(data, 0, length);
	}

	private void WriteRun(int value, int length)
	{
		innerStream.WriteByte((byte)(257 - length));
		innerStream.WriteByte((byte)value);
	}
}
