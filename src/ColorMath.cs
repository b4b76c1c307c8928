/*
 * Static helpers for color values: clamping floats, checking whether a value is near one, grouping
 * color data types and counting their components, inverting a 3x3 matrix in place, and turning
 * color space and profile class signatures into display strings looked up through StringTable. The
 * methods share no state and can be called in any order; the instance constructor does nothing.
 */
using System;

internal sealed class ColorMath
{
	public ColorMath()
	{
	}

	/// <summary>
	/// Both bounds are exclusive, so 0.99f and 1.01f themselves return false.
	/// </summary>
	public static bool IsApproximatelyOne(float a)
	{
		return a > 0.99f && a < 1.01f;
	}

	/// <summary>
	/// Written as !(a &lt; 0f), so NaN is returned unchanged rather than turned into 0.
	/// </summary>
	public static float ClampNonNegative(float a)
	{
		if (!(a < 0f))
		{
			return a;
		}
		return 0f;
	}

	/// <summary>
	/// NaN fails both comparisons and is returned as is.
	/// </summary>
	public static float Clamp01(float a)
	{
		if (a < 0f)
		{
			return 0f;
		}
		if (a > 1f)
		{
			return 1f;
		}
		return a;
	}

	/// <summary>
	/// Only indices 0 to 2 are clamped, in place; later elements are left alone, and an array
	/// shorter than 3 throws IndexOutOfRangeException.
	/// </summary>
	public static void ClampComponents(float[] a)
	{
		for (int i = 0; i < 3; i++)
		{
			a[i] = ColorMath.Clamp01(a[i]);
		}
	}

	/// <summary>
	/// Types match if they are equal or fall in the same group, XYZ/Lab or CMYK/n4colorData; for
	/// example XyzData with LabData gives true, but RgbData with GrayData gives false.
	/// </summary>
	public static bool AreColorSpacesCompatible(ColorDataType a, ColorDataType b)
	{
		return a == b || (ColorMath.IsXyzOrLab(a) && ColorMath.IsXyzOrLab(b)) || (ColorMath.IsCmykOrNColor(a) && ColorMath.IsCmykOrNColor(b));
	}

	public static bool IsXyzOrLab(ColorDataType a)
	{
		return a == ColorDataType.XyzData || a == ColorDataType.LabData;
	}

	public static bool IsCmykOrNColor(ColorDataType a)
	{
		return a == ColorDataType.CmykData || a == ColorDataType.n4colorData;
	}

	/// <summary>
	/// n4colorData is grouped with CmykData by IsCmykOrNColor, yet it has no case here, so it
	/// reaches default and throws like any other unlisted type.
	/// </summary>
	public static byte GetComponentCount(ColorDataType a)
	{
		switch (a)
		{
		case ColorDataType.XyzData:
		case ColorDataType.LabData:
		case ColorDataType.RgbData:
			return 3;
		case ColorDataType.GrayData:
			return 1;
		case ColorDataType.CmykData:
			return 4;
		default:
			throw new NotSupportedException(string.Format(StringTable.Lookup(-823325720), a));
		}
	}

	/// <summary>
	/// Inverts the nine-element matrix in place by dividing the transposed cofactors by the
	/// determinant. For the diagonal 2, 4, 5 the determinant is 2*20 = 40 and the diagonal becomes
	/// 20/40 = 0.5, 10/40 = 0.25 and 8/40 = 0.2. Only an exactly zero determinant is rejected;
	/// near-singular input still divides.
	/// </summary>
	public static bool InvertMatrix3x3(float[] a)
	{
		float num = a[4] * a[8];
		float num2 = a[7] * a[5];
		float num3 = a[3] * a[8];
		float num4 = a[6] * a[5];
		float num5 = a[3] * a[7];
		float num6 = a[6] * a[4];
		// Determinant by cofactor expansion along elements 0 to 2; the six products above are
		// reused as the first three cofactors.
		float num7 = a[0] * (num - num2) - a[1] * (num3 - num4) + a[2] * (num5 - num6);
		if (num7 == 0f)
		{
			// Returns before any write, so a rejected matrix stays unchanged.
			return false;
		}
		float[] array = new float[]
		{
			num - num2,
			-(num3 - num4),
			num5 - num6,
			-(a[1] * a[8] - a[7] * a[2]),
			a[0] * a[8] - a[6] * a[2],
			-(a[0] * a[7] - a[6] * a[1]),
			a[1] * a[5] - a[4] * a[2],
			-(a[0] * a[5] - a[3] * a[2]),
			a[0] * a[4] - a[3] * a[1]
		};
		// Reading array at stride 3 writes the transpose of the cofactors, which gives the
		// adjugate.
		a[0] = array[0] / num7;
		a[1] = array[3] / num7;
		a[2] = array[6] / num7;
		a[3] = array[1] / num7;
		a[4] = array[4] / num7;
		a[5] = array[7] / num7;
		a[6] = array[2] / num7;
		a[7] = array[5] / num7;
		a[8] = array[8] / num7;
		return true;
	}

	/// <summary>
	/// Each signature must match a case exactly; any other value throws NotSupportedException
	/// rather than returning a fallback name.
	/// </summary>
	public static string GetColorSpaceName(ColorSpaceSignature a)
	{
		switch (a)
		{
		case (ColorSpaceSignature)1667789421u:
			return StringTable.Lookup(-823325820);
		case (ColorSpaceSignature)1668051567u:
			return StringTable.Lookup(-823325779);
		case (ColorSpaceSignature)1668051572u:
			return StringTable.Lookup(-823326635);
		case (ColorSpaceSignature)1668441193u:
			return StringTable.Lookup(-823326595);
		case (ColorSpaceSignature)1668641398u:
			return StringTable.Lookup(-823326609);
		case (ColorSpaceSignature)1684108385u:
			return StringTable.Lookup(-823326689);
		case (ColorSpaceSignature)1684628340u:
			return StringTable.Lookup(-823326708);
		case (ColorSpaceSignature)1685350765u:
			return StringTable.Lookup(-823326659);
		case (ColorSpaceSignature)1684371059u:
			return StringTable.Lookup(-823326674);
		case (ColorSpaceSignature)1835430962u:
			return StringTable.Lookup(-823326511);
		case (ColorSpaceSignature)1835430961u:
			return StringTable.Lookup(-823326527);
		case (ColorSpaceSignature)1832993312u:
			return StringTable.Lookup(-823326474);
		case (ColorSpaceSignature)1833058592u:
			return StringTable.Lookup(-823326496);
		case (ColorSpaceSignature)1835360627u:
			return StringTable.Lookup(-823326574);
		case (ColorSpaceSignature)1835824483u:
			return StringTable.Lookup(-823326536);
		case (ColorSpaceSignature)1836082548u:
			return StringTable.Lookup(-823326376);
		case (ColorSpaceSignature)1852009522u:
			return StringTable.Lookup(-823326338);
		case (ColorSpaceSignature)1885434465u:
			return StringTable.Lookup(-823326364);
		case (ColorSpaceSignature)1886610801u:
			return StringTable.Lookup(-823326450);
		case (ColorSpaceSignature)1886611812u:
			return StringTable.Lookup(-823326420);
		case (ColorSpaceSignature)1919120178u:
			return StringTable.Lookup(-823326250);
		case (ColorSpaceSignature)1936077618u:
			return StringTable.Lookup(-823326219);
		case (ColorSpaceSignature)1935897198u:
			return StringTable.Lookup(-823326305);
		case (ColorSpaceSignature)1936287520u:
			return StringTable.Lookup(-823326325);
		case (ColorSpaceSignature)1952807028u:
			return StringTable.Lookup(-823326281);
		case (ColorSpaceSignature)1684370275u:
			return StringTable.Lookup(-823326300);
		case (ColorSpaceSignature)1969632050u:
			return StringTable.Lookup(-823325106);
		case (ColorSpaceSignature)1650877472u:
			return StringTable.Lookup(-823325072);
		case (ColorSpaceSignature)1969828150u:
			return StringTable.Lookup(-823325088);
		case (ColorSpaceSignature)1969828658u:
			return StringTable.Lookup(-823325170);
		case (ColorSpaceSignature)1969829428u:
			return StringTable.Lookup(-823325132);
		case (ColorSpaceSignature)1969827896u:
			return StringTable.Lookup(-823325150);
		case (ColorSpaceSignature)1986618743u:
			return StringTable.Lookup(-823324983);
		case (ColorSpaceSignature)1482250784u:
			return StringTable.Lookup(-823324947);
		}
		throw new NotSupportedException(StringTable.Lookup(-823325040));
	}

	/// <summary>
	/// Seven profile classes are mapped; any other value throws NotSupportedException.
	/// </summary>
	public static string GetProfileClassName(ProfileClassSignature a)
	{
		switch (a)
		{
		case (ProfileClassSignature)1935896178u:
			return StringTable.Lookup(-823325007);
		case (ProfileClassSignature)1835955314u:
			return StringTable.Lookup(-823325024);
		case (ProfileClassSignature)1886549106u:
			return StringTable.Lookup(-823324851);
		case (ProfileClassSignature)1818848875u:
			return StringTable.Lookup(-823324801);
		case (ProfileClassSignature)1633842036u:
			return StringTable.Lookup(-823324817);
		case (ProfileClassSignature)1936744803u:
			return StringTable.Lookup(-823324901);
		case (ProfileClassSignature)1852662636u:
			return StringTable.Lookup(-823324927);
		default:
			throw new NotSupportedException(StringTable.Lookup(-823324881));
		}
	}
}
