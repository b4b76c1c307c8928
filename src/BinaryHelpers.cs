/*
 * Static helpers for font table work: reading signed bit fields from a 16-bit word, scaling
 * coordinates, deciding whether a mark glyph is skipped under lookup flags, adding delta-table
 * adjustments to offsets and margins, and reading or updating horizontal metrics and the OS/2
 * fsType. The methods are independent and keep no state.
 */
using System;

internal static class BinaryHelpers
{
	/// <summary>
	/// Converts an arbitrary-bit two's complement signed integer.
	/// </summary>
	/// <param name="bits">bits value</param>
	/// <param name="start">starting position</param>
	/// <param name="count">number of bits</param>
	/// <returns>Signed value</returns>
	public static sbyte ReadSignedBits(ushort bits, int start, int count)
	{
		// Bit positions count from the most significant bit: start 0 is bit 15, and the field
		// covers positions start to end - 1.
		int end = start + count;
		int mask = (int)(Math.Pow(2, count) - 1);

		if (end > 16)
		{
			throw new ArgumentException(string.Format(StringTable.Lookup(-823277448), start, count));
		}

		sbyte result = 0;

		if (end < 16)
		{
			// Shifting right by 16 - end moves the field's last bit to bit 0, and the mask then
			// drops the higher bits.
			result = (sbyte)(bits >> (16 - end));
			result = (sbyte)(result & mask);
		}
		else
		{
			result = (sbyte)(bits & mask);
		}

		// The field's top bit is its sign; for count 4 this is 8.
		int isSignedCondition = (int)Math.Pow(2, count - 1);

		if ((result & isSignedCondition) == 0)
		{
			return result;
		}
		else
		{
			// A negative field takes the two's complement within count bits to get its magnitude,
			// then negates it. The 4-bit field 1110 gives ~14 + 1 = -14, masked to 2, and is
			// returned as -2.
			result = (sbyte)(~result + 1);
			result = (sbyte)(result & mask);
			result = (sbyte)(-result);
		}

		return result;
	}

	public static void ScalePoint(double x, double y, uint coeff, double factor,
		 out double scaleX, out double scaleY)
	{
		// Divides by coeff before multiplying by factor. The arithmetic is in double, so a coeff
		// of 0 yields infinity or NaN rather than an exception.
		scaleX = x / coeff * factor;
		scaleY = y / coeff * factor;
	}

	public static double ScaleValue(double width, uint coeff, double imageWidth)
	{
		return width / coeff * imageWidth;
	}

	public static bool EvaluateCondition(CodePoint codePoint, SectionHeader font, LayoutOptions options, PackedFlags flags)
	{
		// Only glyphs of the mark class can be ignored; every other glyph returns false.
		if (SectionHeader.ParseKind(font.GetDataBlock().Map(codePoint)) != SectionKind.Mark)
		{
			return false;
		}
		// The checks run in this order and the first match decides. Flag eight ignores every mark,
		// flag sixteen tests membership in the font ref chosen by the options' glyph index, and a
		// nonzero high byte ignores marks whose class differs from it.
		if (flags.HasFlagEight())
		{
			return true;
		}
		if (flags.HasFlagSixteen())
		{
			// An index past the last font ref is reported as InvalidTableException rather than as
			// an index error.
			if (options.GlyphIndex() > font.GetMetaBlock().GetFontRefs().Length - 1)
			{
				throw new InvalidTableException(string.Format(StringTable.Lookup(-823277513), options.GlyphIndex(), options.Id()));
			}
			return font.GetMetaBlock().GetFontRefs()[options.GlyphIndex()].ContainsCodePoint(codePoint);
		}
		if (flags.HighByte() != 0)
		{
			// A nonzero high byte needs the index block; without it the table is reported invalid.
			if (font.GetIndexBlock() == null)
			{
				throw new InvalidTableException(string.Format(StringTable.Lookup(-823277439), flags.HighByte(), options.Id()));
			}
			return !(font.GetIndexBlock().Map(codePoint) == flags.HighByte());
		}

		return false;
	}

	public static void ComputeOffsets(HeaderRecord header, GlyphRun run, out int x, out int y)
	{
		x = header.OriginX();
		y = header.OriginY();

		// Only variant 3 carries delta references, so other variants return the plain origin.
		if (header.Variant() != 3)
		{
			return;
		}

		// A zero spacing or offset, or an absent reference, leaves that coordinate at its origin
		// value.
		if (run.Spacing() != 0 && header.PrimaryRef() != null)
		{
			x = x + header.PrimaryRef().GetDelta((int)run.Spacing());
		}
		if (run.Offset() != 0 && header.SecondaryRef() != null)
		{
			y = y + header.SecondaryRef().GetDelta((int)run.Offset());
		}
	}

	public static void AccumulateOffsets(StyleRef style, Margins margins, GlyphRun run)
	{
		// Bits 1, 2, 4 and 8 add fixed values to bottom, gap A, gap B and gap C. Bits 16 to 128
		// add table deltas to the same four in that order, looked up by spacing or offset and
		// skipped when that value is 0. For format 17 and spacing 5, bottom grows by ValueA plus
		// TableA's delta at 5.
		if ((style.Format() & 1) != 0)
		{
			margins.SetBottom(margins.GetBottom() + style.ValueA());
		}
		if ((style.Format() & 2) != 0)
		{
			margins.SetGapA(margins.GetGapA() + style.ValueB());
		}
		if ((style.Format() & 4) != 0)
		{
			margins.SetGapB(margins.GetGapB() + style.ValueC());
		}
		if ((style.Format() & 8) != 0)
		{
			margins.SetGapC(margins.GetGapC() + style.ValueD());
		}
		if ((style.Format() & 16) != 0 && run.Spacing() != 0)
		{
			margins.SetBottom(margins.GetBottom() + style.TableA().GetDelta((int)run.Spacing()));
		}
		if ((style.Format() & 32) != 0 && run.Offset() != 0)
		{
			margins.SetGapA(margins.GetGapA() + style.TableB().GetDelta((int)run.Offset()));
		}
		if ((style.Format() & 64) != 0 && run.Spacing() != 0)
		{
			margins.SetGapB(margins.GetGapB() + style.TableC().GetDelta((int)run.Spacing()));
		}
		if ((style.Format() & 128) != 0 && run.Offset() != 0)
		{
			margins.SetGapC(margins.GetGapC() + style.TableD().GetDelta((int)run.Offset()));
		}
	}

	internal static bool IsBitSet(uint value, ushort bit)
	{
		// Bits above 31 lie outside a uint, so they report false. Bit 3 builds the mask 8.
		if (bit > 31)
		{
			return false;
		}
		long mask = (long)Math.Pow(2, bit);
		return (value & mask) != 0L;
	}

	public static bool TrySetEntry(FontFile2 font, int index, double value)
	{
		if (font.Hmtx() == null)
		{
			return false;
		}
		// Only an existing index is replaced. The new record converts value to ushort, keeps the
		// old bearing, and the table is flagged as modified.
		if (index <= font.Hmtx().Records().Count() - 1)
		{
			HorizontalMetrics.LocaRecord record = new HorizontalMetrics.LocaRecord((ushort)value, font.Hmtx().Records().Get(index).Bearing);
			font.Hmtx().Records().Items()[index] = record;
			font.Hmtx().SetModified(true);
			return true;
		}
		return false;
	}

	public static StyleFlags GetLayoutInfo(FontFile2 font)
	{
		Os2Table table = font.Os2();
		// Without an OS/2 table, a default StyleFlags is returned.
		if (table != null)
		{
			return new StyleFlags(table.fsType);
		}
		return new StyleFlags();
	}

	public static bool HasDefaultLayout(FontFile2 font)
	{
		Os2Table table = font.Os2();
		if (table == null)
		{
			// A font without an OS/2 table, or with fsType 0 or 8, counts as default.
			return true;
		}
		uint flags = table.fsType;
		return flags == 0u || flags == 8u;
	}
}
