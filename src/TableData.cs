/// <summary>
/// Holds a table's tag string, its FontFile5 owner and its raw bytes, all fixed at construction;
/// each getter returns the stored reference as is.
/// </summary>
internal sealed class TableData
{
    internal TableData(string tag, FontFile5 owner, byte[] data)
    {
        this.tag = tag;
        this.owner = owner;
        this.data = data;
    }
    
    internal string GetTag()
    {
        return tag;
    }

    internal FontFile5 GetOwnerTable()
    {
        return owner;
    }

    internal byte[] GetData()
    {
        return data;
    }

    private readonly string tag;
    
    private readonly FontFile5 owner;

    private readonly byte[] data;
}
