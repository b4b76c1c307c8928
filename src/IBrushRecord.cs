/// <summary>
/// A graphics object created by a metafile record (a brush, a palette) and kept in the object table
/// under its index.
/// </summary>
internal interface IBrushRecord
{
    ObjectType GetObjectType();
}
