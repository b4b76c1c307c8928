/*
 * Computes a 16-byte digest following MD4. Input is buffered into 64-byte blocks, and each full
 * block is mixed into four 32-bit state words over three rounds. Finish pads the message and
 * appends its bit length. ComputeHash is Update followed by Finish, and Update may be called
 * several times first to hash data in parts. Finish resets the state so the same instance can
 * start a new message.
 */
using System;

/// <summary>
/// Computes a 128-bit message digest.
/// </summary>
internal sealed class Digester
{
	private uint[] state;
	private byte[] buffer;
	/// <summary>
	/// Message length in bits, held as two 32-bit words with the low word first.
	/// </summary>
	private uint[] count;
	private uint[] block;
	/// <summary>
	/// Finish returns this array itself, so each call to Finish overwrites the array handed out by
	/// the previous call.
	/// </summary>
	private byte[] digest;

	public Digester()
	{
		state = new uint[4];
		count = new uint[2];
		buffer = new byte[64];
		digest = new byte[16];
		block = new uint[16];
		this.Reset();
	}

	public byte[] ComputeHash(byte[] data)
	{
		return this.ComputeHash(data, 0, data.Length);
	}

	public byte[] ComputeHash(byte[] data, int offset, int length)
	{
		Update(data, offset, length);
		return Finish();
	}

	private void Reset()
	{
		count[0] = 0u;
		count[1] = 0u;
		state[0] = 0x67452301u;
		state[1] = 0xEFCDAB89u;
		state[2] = 0x98BADCFEu;
		state[3] = 0x10325476u;
		Array.Clear(buffer, 0, 64);
		Array.Clear(block, 0, 16);
	}

	internal void Update(byte[] data, int offset, int length)
	{
		// Bytes already waiting in the buffer: the bit count divided by 8, modulo 64.
		int index = (int)((count[0] >> 3) & 63u);
		count[0] += (uint)(length << 3);
		// Detects wraparound of the low word and carries into the high word. The length >> 29 term
		// adds the bits of length << 3 that do not fit in 32 bits.
		if ((long)count[0] < (length << 3))
		{
			count[1]++;
		}
		count[1] += (uint)(length >> 29);

		int partLength = 64 - index;
		int position = 0;
		// Example: with 10 bytes buffered and 60 new ones, 54 bytes complete the buffer and are
		// transformed. No further full block fits, so the last 6 bytes go to buffer position 0.
		if (length >= partLength)
		{
			Array.Copy(data, offset, buffer, index, partLength);
			Transform(state, buffer, 0);
			for (position = partLength; position + 63 < length; position += 64)
			{
				Transform(state, data, offset + position);
			}
			index = 0;
		}
		Array.Copy(data, offset + position, buffer, index, length - position);
	}

	internal byte[] Finish()
	{
		byte[] bits = new byte[8];
		// The count is encoded before padding because the padding Updates advance it.
		Encode(bits, count);

		uint index = (count[0] >> 3) & 63u;
		// Pads until the buffered length reaches 56 modulo 64, leaving room for the 8 length
		// bytes. Index 10 needs 46 bytes; index 60 needs 60.
		int padLength = (int)(index < 56u ? 56u - index : 120u - index);
		Update(CreatePadding(padLength), 0, padLength);
		Update(bits, 0, 8);

		Encode(digest, state);
		// Reset clears the state for the next message; the returned digest array is not cleared.
		this.Reset();
		return digest;
	}

	private static byte[] CreatePadding(int length)
	{
		if (length <= 0)
		{
			return null;
		}
		byte[] padding = new byte[length];
		// Padding is one 0x80 byte followed by zeros.
		padding[0] = 0x80;
		return padding;
	}

	private static uint F(uint x, uint y, uint z)
	{
		return (x & y) | (~x & z);
	}

	private static uint G(uint x, uint y, uint z)
	{
		return (x & y) | (x & z) | (y & z);
	}

	private static uint H(uint x, uint y, uint z)
	{
		return x ^ y ^ z;
	}

	private static uint RotateLeft(uint value, byte shift)
	{
		// The shifts used here range from 3 to 19, so both shift counts stay within 1 to 31.
		return (value << shift) | (value >> (32 - shift));
	}

	private static void Round1(ref uint a, uint b, uint c, uint d, uint word, byte shift)
	{
		a = a + (F(b, c, d) + word);
		a = RotateLeft(a, shift);
	}

	private static void Round2(ref uint a, uint b, uint c, uint d, uint word, byte shift)
	{
		a = a + (G(b, c, d) + word + 0x5A827999u);
		a = RotateLeft(a, shift);
	}

	private static void Round3(ref uint a, uint b, uint c, uint d, uint word, byte shift)
	{
		a = a + (H(b, c, d) + word + 0x6ED9EBA1u);
		a = RotateLeft(a, shift);
	}

	/// <summary>
	/// Writes each word little-endian into four output bytes; output.Length decides how many words
	/// are read.
	/// </summary>
	private static void Encode(byte[] output, uint[] input)
	{
		int word = 0;
		for (int i = 0; i < output.Length; i += 4)
		{
			output[i] = (byte)input[word];
			output[i + 1] = (byte)(input[word] >> 8);
			output[i + 2] = (byte)(input[word] >> 16);
			output[i + 3] = (byte)(input[word] >> 24);
			word++;
		}
	}

	/// <summary>
	/// Reads output.Length little-endian words starting at offset, which for block means 64 bytes.
	/// </summary>
	private static void Decode(uint[] output, byte[] input, int offset)
	{
		int position = offset;
		for (int i = 0; i < output.Length; i++)
		{
			output[i] = input[position] | (uint)input[position + 1] << 8 | (uint)input[position + 2] << 16 | (uint)input[position + 3] << 24;
			position += 4;
		}
	}

	private void Transform(uint[] hashState, byte[] data, int offset)
	{
		uint a = hashState[0];
		uint b = hashState[1];
		uint c = hashState[2];
		uint d = hashState[3];

		Decode(block, data, offset);

		// Round one walks the 16 words in order with shifts 3, 7, 11 and 19 and adds no constant.
		for (int i = 0; i < 16; i += 4)
		{
			Round1(ref a, b, c, d, block[i], 3);
			Round1(ref d, a, b, c, block[i + 1], 7);
			Round1(ref c, d, a, b, block[i + 2], 11);
			Round1(ref b, c, d, a, block[i + 3], 19);
		}

		// Round two takes the words by column: i, i + 4, i + 8, i + 12.
		for (int i = 0; i < 4; i++)
		{
			Round2(ref a, b, c, d, block[i], 3);
			Round2(ref d, a, b, c, block[i + 4], 5);
			Round2(ref c, d, a, b, block[i + 8], 9);
			Round2(ref b, c, d, a, block[i + 12], 13);
		}

		// Round three visits word groups in the order 0, 2, 1, 3, using offsets 8, then 4, then 12
		// inside each group.
		int[] order = { 0, 2, 1, 3 };
		foreach (int i in order)
		{
			Round3(ref a, b, c, d, block[i], 3);
			Round3(ref d, a, b, c, block[i + 8], 9);
			Round3(ref c, d, a, b, block[i + 4], 11);
			Round3(ref b, c, d, a, block[i + 12], 15);
		}

		// Adding the working values back into the state chains each block to the blocks before it.
		hashState[0] += a;
		hashState[1] += b;
		hashState[2] += c;
		hashState[3] += d;
	}
}
