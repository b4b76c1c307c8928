/*
 * Orders font names ignoring ASCII case, and for other characters ignoring width and case through
 * CjkNormalizer. Null sorts before any string, and when one name is a prefix of the other the
 * shorter comes first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class FontNameComparer : IComparer<string>
{
	private FontNameComparer()
	{
	}

	public static readonly IComparer<string> Instance = new FontNameComparer();

	public int Compare(string x, string y)
	{
		int result;
		if (x == y)
		{
			result = 0;
		}
		else if (x == null)
		{
			result = -1;
		}
		else if (y == null)
		{
			result = 1;
		}
		else
		{
			int leftLength = x.Length;
			int rightLength = y.Length;
			int leftIndex = 0;
			int rightIndex = 0;
			while (leftIndex < leftLength && rightIndex < rightLength)
			{
				int leftChar = (int) x[leftIndex];
				int rightChar = (int) y[rightIndex];
				// Both chars are ASCII here. XOR with 32 turns a–z into A–Z, so 'c' (99) becomes
				// 67 and sorts before 'D' (68).
				if ((leftChar | rightChar) <= 127)
				{
					if (leftChar >= 97 && leftChar <= 122)
					{
						leftChar ^= 32;
					}
					if (rightChar >= 97 && rightChar <= 122)
					{
						rightChar ^= 32;
					}
					if (leftChar != rightChar)
					{
						return leftChar - rightChar;
					}
				}
				else if (leftChar != rightChar)
				{
					leftChar = (int) CjkNormalizer.NormalizeWidth((char) leftChar);
					rightChar = (int) CjkNormalizer.NormalizeWidth((char) rightChar);
					if (leftChar != rightChar)
					{
						leftChar = (int) CjkNormalizer.ToUpper((char) leftChar);
						rightChar = (int) CjkNormalizer.ToUpper((char) rightChar);
						if (leftChar != rightChar)
						{
							return leftChar - rightChar;
						}
					}
				}
				leftIndex++;
				rightIndex++;
			}
			result = leftLength - rightLength;
		}
		return result;
	}
}
