/// <summary>
/// Receives the operator names a charstring processor reads, in order.
/// </summary>
internal interface IGlyphCommand
{
    void Append(string text);
}
