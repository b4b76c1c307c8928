/// <summary>
/// Listens for a change of a font that carries no data.
/// </summary>
internal interface aup
{
    void keb(object source);
}
