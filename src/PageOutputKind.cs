/// <summary>
/// Kind of output a page is sized for.
/// </summary>
internal enum PageOutputKind
{
    Image
}
