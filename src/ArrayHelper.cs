/*
 * Static array helpers: element-by-element equality tests, hex and bracketed text, a binary
 * search, filling and prefix copying, and checks that throw InvalidOperationException at the first
 * difference. Apart from ToHex, which returns a StringTable entry for null, each method
 * dereferences its arrays, so null input throws. DebuggerStepThrough makes the debugger step over
 * these methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

[DebuggerStepThrough]
internal static class ArrayHelper
{
	public static readonly byte[] Empty = new byte[0];

	public static bool SequenceEquals(char[] first, char[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool SequenceEquals(byte[] first, byte[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool SequenceEquals(int[] first, int[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// NaN != NaN is true, so an array holding NaN is never equal to itself, while 0 and -0 count
	/// as equal.
	/// </summary>
	public static bool SequenceEquals(float[] first, float[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static string ToHex(byte[] data)
	{
		if (data != null)
		{
			return ToHex(data, 0, data.Length);
		}
		return StringTable.Lookup(-823320532);
	}

	public static string ToHex(byte[] data, int offset, int count)
	{
		if (data == null)
		{
			return StringTable.Lookup(-823320532);
		}
		StringBuilder stringBuilder = new StringBuilder();
		// Writes one formatted entry per byte from offset for count bytes. A count of zero or less
		// gives an empty string, and a range past the end throws IndexOutOfRangeException.
		while (count > 0)
		{
			stringBuilder.AppendFormat(StringTable.Lookup(-823320543), data[offset]);
			offset++;
			count--;
		}
		return stringBuilder.ToString();
	}

	public static string FormatFloats(float[] values)
	{
		StringBuilder stringBuilder = new StringBuilder(values.Length * 10);
		stringBuilder.Append('[');
		// A separator goes only between values, so an empty array gives "[]". Each float is
		// appended with the current culture's formatting.
		bool isFirst = true;
		foreach (float value in values)
		{
			if (!isFirst)
			{
				stringBuilder.Append(StringTable.Lookup(-823353236));
			}
			else
			{
				isFirst = false;
			}
			stringBuilder.Append(value);
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Needs values[index] to values[index + length - 1] sorted ascending. Returns the index of a
	/// match, or the bitwise complement of the insertion point. For {1, 3, 5} and key 4, low moves
	/// to 2 and high to 1, so the result is ~2, which is -3.
	/// </summary>
	public static int BinarySearch(int[] values, int index, int length, int key)
	{
		int low = index;
		int high = index + length - 1;
		while (low <= high)
		{
			int middle = (low + high) >> 1;
			int value = values[middle];
			if (value == key)
			{
				return middle;
			}
			if (value < key)
			{
				low = middle + 1;
				continue;
			}
			high = middle - 1;
		}
		return ~low;
	}

	public static void Fill(byte[] data, byte value, int index, int length)
	{
		for (int i = 0; i < length; i++)
		{
			data[i + index] = value;
		}
	}

	/// <summary>
	/// Compares only the first count elements and throws if either array is shorter than count.
	/// </summary>
	public static bool PrefixEquals(byte[] first, byte[] second, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static void RequireCharsEqual(char[] first, char[] second)
	{
		// The shared prefix is checked before the lengths, so {1, 2} against {1, 3, 4} reports the
		// difference at index 1 rather than the length mismatch.
		int count = Math.Min(first.Length, second.Length);
		for (int i = 0; i < count; i++)
		{
			if (first[i] != second[i])
			{
				throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320361), i, first[i], second[i]));
			}
		}
		if (first.Length != second.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320440), first.Length, second.Length));
		}
	}

	public static void RequireBytesEqual(byte[] first, byte[] second)
	{
		int count = Math.Min(first.Length, second.Length);
		for (int i = 0; i < count; i++)
		{
			if (first[i] != second[i])
			{
				throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320361), i, first[i], second[i]));
			}
		}
		if (first.Length != second.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320440), first.Length, second.Length));
		}
	}

	public static void RequireShortsEqual(short[] first, short[] second)
	{
		int count = Math.Min(first.Length, second.Length);
		for (int i = 0; i < count; i++)
		{
			if (first[i] != second[i])
			{
				throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320361), i, first[i], second[i]));
			}
		}
		if (first.Length != second.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320440), first.Length, second.Length));
		}
	}

	public static void RequireFloatsEqual(float[] first, float[] second, float tolerance)
	{
		int count = Math.Min(first.Length, second.Length);
		for (int i = 0; i < count; i++)
		{
			// The tolerance is absolute: 1.0 against 1.05 passes with a tolerance of 0.1.
			if (Math.Abs(first[i] - second[i]) > tolerance)
			{
				throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320232), i, first[i], second[i], tolerance));
			}
		}
		if (first.Length != second.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320440), first.Length, second.Length));
		}
	}

	/// <summary>
	/// Only the lengths are compared; the contents are not read.
	/// </summary>
	public static void ValidateByteArrays(byte[] first, byte[] second)
	{
		if (first.Length != second.Length)
		{
			throw new InvalidOperationException(string.Format(StringTable.Lookup(-823320440), first.Length, second.Length));
		}
	}

	public static byte[] CopyPrefix(byte[] data, int length)
	{
		// The result always has the requested length. If data is shorter, the remaining bytes stay
		// zero: 3 bytes copied into a length of 5 leave two zeros at the end.
		byte[] array = new byte[length];
		if (length > data.Length)
		{
			length = data.Length;
		}
		Array.Copy(data, array, length);
		return array;
	}

	public static int[] ToIntArray(IList<int> values)
	{
		// Copies the values into a new array in list order.
		int[] array = new int[values.Count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = values[i];
		}
		return array;
	}
}
