/// <summary>
/// Kinds of the length-prefixed blocks of the binary movie format the package writers produce. A
/// block header carries the kind and the length of what follows it; each value is the block code
/// the format gives the record its writer lays out.
/// </summary>
internal enum DataChunk : short
{
    /// <summary>
    /// Ends a list of blocks.
    /// </summary>
    None = 0,

    /// <summary>
    /// Ends a frame: the blocks before it are shown.
    /// </summary>
    Terminator = 1,

    /// <summary>
    /// A nested list of blocks with its own id and frame count.
    /// </summary>
    EntryBlock = 39,

    /// <summary>
    /// Places an object at a depth, with its flags, id, matrix, name and visibility.
    /// </summary>
    PlaceObject = 70,

    /// <summary>
    /// Links object ids to class names.
    /// </summary>
    Link = 76,

    /// <summary>
    /// The document's description as XML text.
    /// </summary>
    Close = 77,

    /// <summary>
    /// Named code with its flags.
    /// </summary>
    Reference = 82,

    /// <summary>
    /// Binary data kept under an object id.
    /// </summary>
    SignatureData = 87
}
