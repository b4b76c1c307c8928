/// <summary>
/// Listens for a change of a font that comes with event data.
/// </summary>
internal interface aim
{
    void hyz(object source, FontChangeEventArgs change);
}
