/// <summary>
/// Measured size of a piece of laid-out text: its width, its height above the baseline and its
/// depth below it.
/// </summary>
internal interface Dimensions
{
    double Width();

    double Height();

    double Depth();
}
