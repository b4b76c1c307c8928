/// <summary>
/// A binary record that carries a name fixed at construction. The timestamp goes to the base
/// record.
/// </summary>
internal abstract class NamedRecord : BinaryRecord
{
    /// <summary>
    /// Record name.
    /// </summary>
    protected readonly string recordName;

    /// <summary>
    ///  Initializes a new instance of the <see cref="NamedRecord" /> class.
    /// </summary>
    /// <param name="timeStamp">The value passed to the base record.</param>
    /// <param name="typefaceId">The record name.</param>
    internal NamedRecord(long timeStamp, string typefaceId) : base(timeStamp)
    {
        this.recordName = typefaceId;
    }

    /// <summary>
    /// Gets the record name.
    /// </summary>
    public string RecordName()
    {
        return recordName;
    }
}
