/// <summary>
/// Empty class with no fields or members, so its instances carry no state.
/// </summary>
internal sealed class ReservedSlot
{
}
