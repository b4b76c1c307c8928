/// <summary>
/// Base of the small records that tell their type by a kind byte.
/// </summary>
internal abstract class KindedRecord
{
    public abstract byte Kind();
}
