/// <summary>
/// Applies a patch with the given AffineMatrix2 and returns nothing.
/// </summary>
internal interface IPatchApplier {
	void Apply(AffineMatrix2 matrix);
}
