/*
 * Computes a SHA-1 digest of a byte array. ComputeHash feeds the data to Append, which hands each
 * full 64-byte block to ProcessBlock and keeps any tail in a buffer. FinishHash pads that tail
 * with the message length and writes the five state words out as the 20-byte digest. Reset then
 * restores the initial state, so one instance can hash several arrays one after another. Calls on
 * one instance must not overlap, since they all use the same state, buffer and schedule arrays.
 */
using System;

internal sealed class Sha1Hasher
{
	/// <summary>
	/// Five 32-bit chaining words, updated by every block and read out big-endian as the digest.
	/// </summary>
	private uint[] state;
	/// <summary>
	/// Bytes consumed by ProcessBlock so far, in whole 64-byte blocks; the final padding needs it
	/// for the total message length.
	/// </summary>
	private long processedLength;
	/// <summary>
	/// Holds the part of the input shorter than one block; bufferedCount says how many of its bytes
	/// are valid.
	/// </summary>
	private byte[] buffer;
	private int bufferedCount;
	/// <summary>
	/// The message schedule: 16 words taken from the block, then 64 more derived from them, one for
	/// each step.
	/// </summary>
	private uint[] schedule;
	private byte[] hash;

	public Sha1Hasher()
	{
		state = new uint[5];
		buffer = new byte[64];
		schedule = new uint[80];
		Reset();
	}

	public byte[] ComputeHash(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-823350420));
		}
		this.Append(data, 0, data.Length);
		hash = this.FinishHash();
		// Resetting after the digest is taken lets the next call start clean, even though Append
		// and FinishHash change shared fields.
		Reset();
		return hash;
	}

	private void Append(byte[] data, int offset, int count)
	{
		// Reached only with bytes left over from an earlier Append; through ComputeHash the count
		// is 0 on entry, since Reset runs in the constructor and after each hash.
		if (bufferedCount != 0)
		{
			// Input too short to complete the block is only buffered; input that exactly completes
			// it falls through, and the block is processed.
			if (count < 64 - bufferedCount)
			{
				Array.Copy(data, offset, buffer, bufferedCount, count);
				bufferedCount += count;
				return;
			}
			int fill = 64 - bufferedCount;
			Array.Copy(data, offset, buffer, bufferedCount, fill);
			ProcessBlock(buffer, 0);
			bufferedCount = 0;
			offset += fill;
			count -= fill;
		}
		// Processes every whole block in what remains; with 150 bytes that is two blocks, at 0 and
		// 64, and the last 22 bytes go to the buffer.
		for (int i = 0; i < count - count % 64; i += 64)
		{
			ProcessBlock(data, offset + i);
		}
		if (count % 64 != 0)
		{
			Array.Copy(data, count - count % 64 + offset, buffer, 0, count % 64);
			bufferedCount = count % 64;
		}
	}

	private byte[] FinishHash()
	{
		byte[] digest = new byte[20];
		// The remaining bytes, fewer than 64, go through padding; the digest is then each state
		// word written most significant byte first.
		ProcessFinalBlock(buffer, 0, bufferedCount);
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				digest[i * 4 + j] = (byte)(state[i] >> 8 * (3 - j));
			}
		}
		return digest;
	}

	private void Reset()
	{
		processedLength = 0L;
		bufferedCount = 0;
		// Standard SHA-1 initial chaining values.
		state[0] = 1732584193u;
		state[1] = 4023233417u;
		state[2] = 2562383102u;
		state[3] = 271733878u;
		state[4] = 3285377520u;
	}

	private void ProcessBlock(byte[] data, int offset)
	{
		// Counted before the block is mixed; the final padding reads it for the message length.
		processedLength += 64L;
		for (int i = 0; i < 16; i++)
		{
			int index = offset + 4 * i;
			// Each 32-bit word is read big-endian: the bytes 01 02 03 04 become 0x01020304.
			schedule[i] = ((uint)data[index] << 24 | (uint)data[index + 1] << 16 | (uint)data[index + 2] << 8 | data[index + 3]);
		}
		for (int i = 16; i < 80; i++)
		{
			// Each later word is the XOR of four earlier words rotated left by one bit; shifted
			// and carried are the two halves of that rotation.
			uint mixed = schedule[i - 3] ^ schedule[i - 8] ^ schedule[i - 14] ^ schedule[i - 16];
			uint shifted = mixed << 1;
			uint carried = mixed >> 31;
			schedule[i] = (shifted | carried);
		}
		// The five working registers start as copies of the state and are added back into it at
		// the end.
		uint regA = state[0];
		uint regB = state[1];
		uint regC = state[2];
		uint regD = state[3];
		uint regE = state[4];
		// Steps 0 to 19 each add rotl(a, 5), a choice function, a constant and one schedule word
		// to the register playing e; (c ^ d) & b ^ d takes c where b has a 1 bit and d elsewhere.
		regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249u + schedule[0]);
		// Each step then rotates the register playing b left by 30 bits; instead of moving values
		// between variables the roles shift by one letter, so the next line adds into regD and
		// uses regE as the new a.
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249u + schedule[1]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249u + schedule[2]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249u + schedule[3]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249u + schedule[4]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249u + schedule[5]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249u + schedule[6]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249u + schedule[7]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249u + schedule[8]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249u + schedule[9]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249u + schedule[10]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249u + schedule[11]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249u + schedule[12]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249u + schedule[13]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249u + schedule[14]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + ((regC ^ regD) & regB ^ regD) + 1518500249u + schedule[15]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + ((regB ^ regC) & regA ^ regC) + 1518500249u + schedule[16]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + ((regA ^ regB) & regE ^ regB) + 1518500249u + schedule[17]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + ((regE ^ regA) & regD ^ regA) + 1518500249u + schedule[18]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + ((regD ^ regE) & regC ^ regE) + 1518500249u + schedule[19]);
		regC = (regC << 30 | regC >> 2);
		// Steps 20 to 39 use the parity b ^ c ^ d with their own constant.
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393u + schedule[20]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393u + schedule[21]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393u + schedule[22]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393u + schedule[23]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393u + schedule[24]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393u + schedule[25]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393u + schedule[26]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393u + schedule[27]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393u + schedule[28]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393u + schedule[29]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393u + schedule[30]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393u + schedule[31]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393u + schedule[32]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393u + schedule[33]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393u + schedule[34]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 1859775393u + schedule[35]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 1859775393u + schedule[36]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 1859775393u + schedule[37]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 1859775393u + schedule[38]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 1859775393u + schedule[39]);
		regC = (regC << 30 | regC >> 2);
		// Steps 40 to 59 use the majority function: each result bit is set where at least two of
		// b, c and d have it set.
		regE += ((regA << 5 | regA >> 27) + (regB & regC | regB & regD | regC & regD) + 2400959708u + schedule[40]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA & regB | regA & regC | regB & regC) + 2400959708u + schedule[41]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE & regA | regE & regB | regA & regB) + 2400959708u + schedule[42]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD & regE | regD & regA | regE & regA) + 2400959708u + schedule[43]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC & regD | regC & regE | regD & regE) + 2400959708u + schedule[44]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB & regC | regB & regD | regC & regD) + 2400959708u + schedule[45]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA & regB | regA & regC | regB & regC) + 2400959708u + schedule[46]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE & regA | regE & regB | regA & regB) + 2400959708u + schedule[47]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD & regE | regD & regA | regE & regA) + 2400959708u + schedule[48]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC & regD | regC & regE | regD & regE) + 2400959708u + schedule[49]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB & regC | regB & regD | regC & regD) + 2400959708u + schedule[50]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA & regB | regA & regC | regB & regC) + 2400959708u + schedule[51]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE & regA | regE & regB | regA & regB) + 2400959708u + schedule[52]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD & regE | regD & regA | regE & regA) + 2400959708u + schedule[53]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC & regD | regC & regE | regD & regE) + 2400959708u + schedule[54]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB & regC | regB & regD | regC & regD) + 2400959708u + schedule[55]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA & regB | regA & regC | regB & regC) + 2400959708u + schedule[56]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE & regA | regE & regB | regA & regB) + 2400959708u + schedule[57]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD & regE | regD & regA | regE & regA) + 2400959708u + schedule[58]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC & regD | regC & regE | regD & regE) + 2400959708u + schedule[59]);
		regC = (regC << 30 | regC >> 2);
		// Steps 60 to 79 return to parity with a fourth constant; after step 79 the roles have
		// cycled back, so regA to regE line up with state[0] to state[4].
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782u + schedule[60]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782u + schedule[61]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782u + schedule[62]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782u + schedule[63]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782u + schedule[64]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782u + schedule[65]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782u + schedule[66]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782u + schedule[67]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782u + schedule[68]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782u + schedule[69]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782u + schedule[70]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782u + schedule[71]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782u + schedule[72]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782u + schedule[73]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782u + schedule[74]);
		regC = (regC << 30 | regC >> 2);
		regE += ((regA << 5 | regA >> 27) + (regB ^ regC ^ regD) + 3395469782u + schedule[75]);
		regB = (regB << 30 | regB >> 2);
		regD += ((regE << 5 | regE >> 27) + (regA ^ regB ^ regC) + 3395469782u + schedule[76]);
		regA = (regA << 30 | regA >> 2);
		regC += ((regD << 5 | regD >> 27) + (regE ^ regA ^ regB) + 3395469782u + schedule[77]);
		regE = (regE << 30 | regE >> 2);
		regB += ((regC << 5 | regC >> 27) + (regD ^ regE ^ regA) + 3395469782u + schedule[78]);
		regD = (regD << 30 | regD >> 2);
		regA += ((regB << 5 | regB >> 27) + (regC ^ regD ^ regE) + 3395469782u + schedule[79]);
		regC = (regC << 30 | regC >> 2);
		// uint addition wraps modulo 2^32 in C#'s default unchecked context.
		state[0] += regA;
		state[1] += regB;
		state[2] += regC;
		state[3] += regD;
		state[4] += regE;
	}

	private void ProcessFinalBlock(byte[] data, int offset, int count)
	{
		// The total message length in bytes: the whole blocks already done plus the tail.
		long totalLength = processedLength + count;
		// Padding brings the total to 8 bytes short of a 64-byte boundary and needs at least one
		// byte for the marker: a 3-byte message gets 53 bytes and one block, a 56-byte tail gets 0
		// + 64 bytes and two blocks.
		int padding = 56 - (int)(totalLength % 64L);
		if (padding < 1)
		{
			padding += 64;
		}
		// count equals totalLength mod 64, because processedLength is a multiple of 64, so this
		// block is 64 or 128 bytes long.
		byte[] block = new byte[count + padding + 8];
		for (int i = 0; i < count; i++)
		{
			block[i] = data[i + offset];
		}
		// 0x80 sets the single 1 bit that follows the message.
		block[count] = 128;
		for (int j = count + 1; j < count + padding; j++)
		{
			block[j] = 0;
		}
		// The length is stored in bits, big-endian, in the last 8 bytes: a 3-byte message stores
		// 24.
		WriteUInt64BigEndian(totalLength << 3, block, count + padding);
		ProcessBlock(block, 0);
		// A 128-byte block needs its second half processed too; these calls also raise
		// processedLength, which Reset then clears.
		if (count + padding + 8 == 128)
		{
			ProcessBlock(block, 64);
		}
	}

	/// <summary>
	/// Writes the 64-bit value most significant byte first into eight bytes starting at index; the
	/// caller must leave room for all eight.
	/// </summary>
	internal static void WriteUInt64BigEndian(long value, byte[] target, int index)
	{
		target[index++] = (byte)(value >> 56);
		target[index++] = (byte)(value >> 48);
		target[index++] = (byte)(value >> 40);
		target[index++] = (byte)(value >> 32);
		target[index++] = (byte)(value >> 24);
		target[index++] = (byte)(value >> 16);
		target[index++] = (byte)(value >> 8);
		target[index] = (byte)value;
	}
}
