/// <summary>
/// Base of the resource entry records.
/// </summary>
internal abstract class RecordBase
{
}
