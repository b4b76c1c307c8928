/// <summary>
/// Holds two big numbers built from byte arrays. Transform calls ModPow on the number built from
/// data, with secondKey and firstKey, returns the result's bytes and clears both intermediate
/// numbers.
/// </summary>
internal sealed class KeyedTransform
{
	internal BigNumber firstKey;
	internal BigNumber secondKey;

	internal KeyedTransform(byte[] first, byte[] second)
	{
		firstKey = new BigNumber(first);
		secondKey = new BigNumber(second);
	}

	internal byte[] Transform(byte[] data)
	{
		BigNumber value = new BigNumber(data);
		BigNumber result = value.ModPow(secondKey, firstKey);
		byte[] resultBytes = result.ToByteArray();
		value.Clear();
		result.Clear();
		return resultBytes;
	}

	internal BigNumber GetFirstKey()
	{
		return firstKey;
	}

	internal BigNumber GetSecondKey()
	{
		return secondKey;
	}
}
