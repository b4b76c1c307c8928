/// <summary>
/// Computes table-driven 16- or 32-bit CRCs using one of four preset parameter sets chosen at
/// construction, with Crc32 as the default. Configure sets the width, polynomial, initial value,
/// final XOR and reflection flags, then builds the 256-entry table. ComputeChecksum then walks the
/// data byte by byte through that table.
/// </summary>
internal sealed class CrcCalculator
{
	private int width = 16;
	private long polynomial = 0x1021;
	private int direct = 1;
	private long initialValue = 0xFFFF;

	private long finalXor;
	private int reflectInput;
	private int reflectOutput;

	private long mask;
	private long topBit;
	private long directInit;
	private long nondirectInit;

	private CrcAlgorithm algorithm;
	private long[] table = new long[256];

	public CrcCalculator()
		: this(CrcAlgorithm.Crc32)
	{
	}

	public CrcCalculator(CrcAlgorithm algorithm)
	{
		Configure(algorithm);
	}

	public CrcAlgorithm GetAlgorithm()
	{
		return this.algorithm;
	}

	private void Configure(CrcAlgorithm algorithm)
	{
		this.algorithm = algorithm;
		switch (algorithm)
		{
			case CrcAlgorithm.Crc16:
				this.width = 16;
				this.direct = 1;
				this.polynomial = 0x8005;
				this.initialValue = 0;
				this.finalXor = 0;
				this.reflectInput = 1;
				this.reflectOutput = 1;
				break;
			case CrcAlgorithm.CrcCcitt:
				this.width = 16;
				this.direct = 1;
				this.polynomial = 0x1021;
				this.initialValue = 0;
				this.finalXor = 0;
				this.reflectInput = 1;
				this.reflectOutput = 1;
				break;
			case CrcAlgorithm.CrcCcittFalse:
				this.width = 16;
				this.direct = 1;
				this.polynomial = 0x1021;
				this.initialValue = 0xFFFF;
				this.finalXor = 0;
				this.reflectInput = 0;
				this.reflectOutput = 0;
				break;
			default: // Crc32
				this.width = 32;
				this.direct = 1;
				this.polynomial = 0x04c11db7;
				this.initialValue = 0xFFFFFFFF;
				this.finalXor = 0xFFFFFFFF;
				this.reflectInput = 1;
				this.reflectOutput = 1;
				break;
		}
		// For width 16 the mask is 0xFFFF and topBit is 0x8000. For width 32, long arithmetic
		// gives 0xFFFFFFFF and 0x80000000 without overflow.
		this.mask = ((1L << (this.width - 1)) - 1L) << 1 | 1L;
		this.topBit = 1L << (this.width - 1);
		this.BuildTable();
		long c;
		if (this.direct == 0)
		{
			this.nondirectInit = this.initialValue;
			c = this.initialValue;
			for (int i = 0; i < this.width; i++)
			{
				long s = c & this.topBit;
				c <<= 1;
				if (s != 0)
				{
					c ^= this.polynomial;
				}
			}
			c &= this.mask;
			this.directInit = c;
		}
		else
		{
			// The initial value is used directly as the start register. The loop then runs the
			// register backwards for width bits: it XORs the polynomial when the low bit is set,
			// shifts right, and restores that bit at the top.
			this.directInit = this.initialValue;
			c = this.initialValue;
			for (int g = 0; g < this.width; g++)
			{
				long r = c & 1L;
				if ((c & 1L) != 0)
				{
					c ^= this.polynomial;
				}
				c >>= 1;
				if (r != 0)
				{
					c |= this.topBit;
				}
			}
			this.nondirectInit = c;
		}
	}

	public int ComputeChecksum(byte[] data)
	{
		// Reflected algorithms bit-reverse the start register so it matches the reflected table.
		long b = this.directInit;
		if (this.reflectInput != 0)
		{
			b = Reflect(b, this.width);
		}
		if (this.reflectInput == 0)
		{
			for (int g = 0; g < data.Length; g++)
			{
				// Bits shifted above width are ignored by the index mask and cleared by the final
				// mask.
				b = (b << 8) ^ table[(int)((b >> (this.width - 8) & 0xFFL) ^ data[g])];
			}
		}
		else
		{
			for (int i = 0; i < data.Length; i++)
			{
				b = (b >> 8) ^ table[(int)((b & 0xFF) ^ data[i])];
			}
		}
		// A final reversal happens only when output reflection differs from input reflection,
		// which none of the four presets does.
		if ((this.reflectOutput ^ this.reflectInput) != 0)
		{
			b = Reflect(b, this.width);
		}
		b ^= finalXor;
		b &= mask;
		// The masked value is cast to int, so a CRC-32 with its top bit set comes back negative.
		return (int)b;
	}
	
	private static long Reflect(long value, int bits)
	{
		// Reverses the lowest bits bits of value and ignores any higher bits; for example,
		// Reflect(0x01, 8) gives 0x80.
		long c = 1;
		long d = 0;
		for (long i = 1L << (bits - 1); i != 0; i >>= 1)
		{
			if ((value & i) != 0)
			{
				d |= c;
			}
			c <<= 1;
		}
		return d;
	}

	private void BuildTable()
	{
		for (int v = 0; v < 256; v++)
		{
			long b = v;
			if (this.reflectInput != 0)
			{
				b = Reflect(b, 8);
			}
			b <<= (this.width - 8);

			for (int i = 0; i < 8; i++)
			{
				long r = b & this.topBit;
				b <<= 1;
				if (r != 0)
				{
					b ^= this.polynomial;
				}
			}
			if (this.reflectInput != 0)
			{
				b = Reflect(b, this.width);
			}
			b &= this.mask;
			this.table[v] = b;
		}
	}
}
