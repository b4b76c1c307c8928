/// <summary>
/// Receives each font or metrics parser once it has read its whole section.
/// </summary>
internal interface IStyleVisitor
{
    void Dispatch(object item);
}
