/// <summary>
/// Base of the text reports that describe values for a reader.
/// </summary>
internal abstract class Report
{
}
