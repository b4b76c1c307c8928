/*
 * Reads a header record at its file position: a variant number, an origin pair, then
 * variant-specific data. Variant 2 adds a flags word. Variants 0 and 3 add two offsets, relative
 * to the record's start, and read the Array2D records they point to at once. Before ReadBody runs,
 * the accessors return default values.
 */
using System;

internal sealed class HeaderRecord : BinaryRecord
{
	private int variant;
	private short originX;
	private short originY;
	private ushort flags;
	private Array2D primaryRef;
	private Array2D secondaryRef;

	internal HeaderRecord(long filePosn) : base(filePosn)
	{
	}

	public int Variant()
	{
		return variant;
	}

	public short OriginX()
	{
		return originX;
	}

	public short OriginY()
	{
		return originY;
	}

	public ushort Flags()
	{
		return flags;
	}

	public Array2D PrimaryRef()
	{
		return primaryRef;
	}

	public Array2D SecondaryRef()
	{
		return secondaryRef;
	}

	internal override void ReadBody(BinaryInput reader)
	{
		reader.Seek(offset);
		variant = reader.ReadUInt16();

		// variant comes from a ushort, so only values above 3 are rejected and 0 is accepted.
		if (variant < 0 || variant > 3)
		{
			throw new InvalidTableException(string.Format(StringTable.Lookup(-823279093), variant));
		}

		originX = reader.ReadInt16();
		originY = reader.ReadInt16();

		if (variant == 1)
		{
			return;
		}
		if (variant == 2)
		{
			flags = reader.ReadUInt16();
			return;
		}

		// Variants 0 and 3 reach this point. An offset of 0 means the reference is absent, and it
		// stays null.
		int primaryOffset = reader.ReadUInt16();
		int secondaryOffset = reader.ReadUInt16();

		primaryRef = primaryOffset == 0 ? null : BinaryRecord.ReadRecord<Array2D>(new Array2D(offset + primaryOffset), reader);
		secondaryRef = secondaryOffset == 0 ? null : BinaryRecord.ReadRecord<Array2D>(new Array2D(offset + secondaryOffset), reader);
	}
}
