/// <summary>
/// Appends bytes into an array whose size is fixed by the constructor. GetBuffer returns the whole
/// array, so GetPosition tells how many bytes are valid.
/// </summary>
internal sealed class ByteWriter
{
	private byte[] buffer;

	private int position;

	public ByteWriter(int capacity)
	{
		this.buffer = new byte[capacity];
	}

	public void WriteByte(byte value)
	{
		this.buffer[this.position++] = value;
	}

	public byte[] GetBuffer()
	{
		return this.buffer;
	}

	public int GetPosition()
	{
		return this.position;
	}
}
