/// <summary>
/// What a unit converter measures.
/// </summary>
internal enum MeasureKind
{
    Length
}
