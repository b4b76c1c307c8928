/// <summary>
/// Holds a byte array by reference, without copying it, and exposes bytes 0 through 9 through one
/// accessor each. With a shorter array, the accessor for an index past its end throws
/// IndexOutOfRangeException.
/// </summary>
internal sealed class HeaderReader
{
    private byte[] data;

    internal HeaderReader(byte[] data)
    {
        this.data = data;
    }

    public byte ByteAt0()
    {
        return this.data[0];
    }

    public byte ByteAt1()
    {
        return this.data[1];
    }

    public byte ByteAt2()
    {
        return this.data[2];
    }

    public byte ByteAt3()
    {
        return this.data[3];
    }

    public byte ByteAt4()
    {
        return this.data[4];
    }

    public byte ByteAt5()
    {
        return this.data[5];
    }

    public byte ByteAt6()
    {
        return this.data[6];
    }

    public byte ByteAt7()
    {
        return this.data[7];
    }

    public byte ByteAt8()
    {
        return this.data[8];
    }

    public byte ByteAt9()
    {
        return this.data[9];
    }
}
