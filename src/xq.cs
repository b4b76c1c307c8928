/// <summary>
/// Listens for a change of a font that comes with event data.
/// </summary>
internal interface xq
{
    void fxq(object source, FontChangeEventArgs change);
}
