/*
 * Computes a SHA-256 digest in pieces: HashCore feeds input through a 64-byte buffer, hashing each
 * full block with ProcessBlock into the eight-word state, and HashFinal pads the buffered tail
 * with the total bit length and returns the state as 32 big-endian bytes. The buffer, its fill
 * level and the count of hashed bytes are shared between calls, and Initialize resets all of them
 * with the state, so it must run before hashing starts again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class Sha256Hash : HashAlgorithm
{
	/// <summary>
	/// Holds a partial block between HashCore calls; only the first bufferLength bytes count,
	/// always fewer than 64.
	/// </summary>
	private byte[] buffer;

	private int bufferLength;

	/// <summary>
	/// Bytes already hashed in full blocks, always a multiple of 64; Pad adds the tail to it to get
	/// the bit length.
	/// </summary>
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

	/// <summary>
	/// One constant per round, indexed by the round number in ProcessBlock.
	/// </summary>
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
		if (bufferLength > 0)
		{
			// Data that does not complete the block is only appended; data that exactly fills it
			// falls through and the block is hashed.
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
		// Hashes every whole block left, e.g. count 150 hashes blocks at 0 and 64 and keeps the
		// last 22 bytes in the buffer.
		int position = 0;
		while (position < count - count % 64)
		{
			ProcessBlock(data, offset + position);
			processedLength += 64L;
			position += 64;
		}
		int remainder = count % 64;
		if (remainder != 0)
		{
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
		// Each extra word mixes four earlier ones; a pair like (x >> 17) | (x << 15) is a 32-bit
		// rotate right by 17.
		for (int i = 16; i < 64; i++)
		{
			schedule[i] = (((schedule[i - 2] >> 17) | (schedule[i - 2] << 15)) ^ ((schedule[i - 2] >> 19) | (schedule[i - 2] << 13)) ^ (schedule[i - 2] >> 10)) + schedule[i - 7] + (((schedule[i - 15] >> 7) | (schedule[i - 15] << 25)) ^ ((schedule[i - 15] >> 18) | (schedule[i - 15] << 14)) ^ (schedule[i - 15] >> 3)) + schedule[i - 16];
		}
		for (int j = 0; j < 64; j++)
		{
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
		// The round results are added back into the state, uint addition wrapping, so the next
		// block starts from them.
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
		// processedLength is a multiple of 64, so this is count's place in the last block; room is
		// left for the 0x80 byte and the 8-byte length. Example: count 10 gives 46, one 64-byte
		// block; count 56 gives 0, raised to 64, so 128 bytes and two blocks.
		int padding = (int)((count + processedLength) & 0x3F);
		padding = 56 - padding;
		if (padding < 1)
		{
			padding += 64;
		}
		byte[] array = new byte[count + padding + 8];
		Array.Copy(data, offset, array, 0, count);
		// The marker byte after the data; the bytes up to the length stay zero.
		array[count] = 128;
		ulong bitLength = ((ulong)processedLength + (ulong)count) * 8uL;
		Array.Copy(ToBytesBigEndian(new ulong[1] { bitLength }, 0, 1), 0, array, array.Length - 8, 8);
		ProcessBlock(array, 0);
		if (array.Length == 128)
		{
			ProcessBlock(array, 64);
		}
	}

	/// <summary>
	/// Packs each four bytes into one word, most significant byte first; throws when the range
	/// passes the array's end or count is not a multiple of 4.
	/// </summary>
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
		// Keeps count * 8 within int range.
		if (count > 268435455)
		{
			throw new ArgumentOutOfRangeException(StringTable.Lookup(-823350313));
		}
		byte[] array = new byte[count * 8];
		for (int i = offset; i < offset + count; i++)
		{
			for (int j = 0; j < 8; j++)
			{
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
