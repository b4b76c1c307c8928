/// <summary>
/// Writes the place-object record of one entry of an entry block: two flag bytes, the depth, the
/// object id, then the matrix, the name and the visibility when the entry has them.
/// </summary>
internal sealed class ObjectWriter : ContentWriter2
{
    private const int HasName = 0x20;
    private const int HasMatrix = 0x04;
    private const int HasCharacter = 0x02;
    private const int HasVisible = 0x20;

    public ObjectWriter(PackageContext context) : base(context)
    {
    }

    /// <summary>
    /// The entry's level is its depth and its code the id of the object placed there. A hidden
    /// entry carries a visibility byte of 0; a shown one has no visibility field and stays visible.
    /// </summary>
    public void WritePlaceObject(Descriptor entry)
    {
        bool hasMatrix = entry.Owner() != null;
        bool hasName = !string.IsNullOrEmpty(entry.Label());
        LengthPrefixWriter block = new LengthPrefixWriter(Context());
        block.BeginBlock();
        Output().Write(HasCharacter | (hasMatrix ? HasMatrix : 0) | (hasName ? HasName : 0));
        Output().Write(entry.IsHidden() ? HasVisible : 0);
        Output().WriteValue((int)entry.Level());
        Output().WriteValue((int)entry.Code());
        if (hasMatrix)
        {
            new FillStyleWriter(Context()).WriteMatrix(entry.Owner());
        }
        if (hasName)
        {
            Output().Write(entry.Label());
        }
        if (entry.IsHidden())
        {
            Output().Write(0);
        }
        block.EndBlock(DataChunk.PlaceObject);
    }
}
