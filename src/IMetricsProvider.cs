/// <summary>
/// Metrics of a font's glyphs. Callers cast it to the provider type the font kind uses.
/// </summary>
internal interface IMetricsProvider
{
}
