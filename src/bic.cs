/// <summary>
/// A value that FieldValueReader keeps in one of its public fields and lists through GetValues.
/// </summary>
internal interface bic
{
}
