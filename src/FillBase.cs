/// <summary>
/// Root of the fill descriptions a run carries; RenderNodeBase stands on it.
/// </summary>
internal abstract class FillBase
{
}
