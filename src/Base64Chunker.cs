/*
 * Encodes a byte range to Base64 once, then hands the text out in pieces of up to 76 characters
 * from a moving position. EncodeLines joins those pieces with a separator and places none after
 * the last piece.
 */
using System;
using System.Text;

/// <summary>
/// Splits Base64 text into lines of at most 76 characters.
/// </summary>
internal sealed class Base64Chunker
{
	private readonly string _Text;
	private int _Position;

	public Base64Chunker(byte[] data, int offset, int length)
	{
		_Text = Convert.ToBase64String(data, offset, length);
	}

	public string NextChunk()
	{
		// For 100 bytes the text is 136 characters, so the chunks are 76 and then 60. On empty
		// input the first chunk is "", and EncodeLines returns "".
		int length = Math.Min(76, _Text.Length - _Position);
		string chunk = _Text.Substring(_Position, length);
		_Position += length;
		return chunk;
	}

	public bool IsExhausted()
	{
		return _Position >= _Text.Length;
	}

	public static string EncodeLines(byte[] data, string separator)
	{
		Base64Chunker chunker = new Base64Chunker(data, 0, data.Length);
		StringBuilder sb = new StringBuilder();
		while (true)
		{
			sb.Append(chunker.NextChunk());
			if (chunker.IsExhausted())
			{
				break;
			}
			sb.Append(separator);
		}
		return sb.ToString();
	}
}
