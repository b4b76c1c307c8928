/// <summary>
/// Measures a RunContainer as a double and transforms a Dimensions value.
/// </summary>
internal interface IGeometryMeasurer {
	double Measure(RunContainer container);
	Dimensions Transform(Dimensions dimensions);
}
