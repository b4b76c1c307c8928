/*
 * Five static accessors, each returning what StringTable.Lookup gives for its own fixed key.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class KeyNames
{
	internal KeyNames()
	{
	}

	/// <summary>
	/// Nothing is cached here, so each call looks the string up again.
	/// </summary>
	public static string GetFirstKey()
	{
		return StringTable.Lookup(-823275727);
	}

	public static string GetSecondKey()
	{
		return StringTable.Lookup(-823275733);
	}

	public static string GetThirdKey()
	{
		return StringTable.Lookup(-823275555);
	}

	public static string GetFourthKey()
	{
		return StringTable.Lookup(-823275561);
	}

	public static string GetFifthKey()
	{
		return StringTable.Lookup(-823275575);
	}
}
