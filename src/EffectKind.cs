/// <summary>
/// Colour treatment of a picture: None leaves it alone, Color keeps colour while levels apply,
/// Grayscale drops colour, BlackWhite thresholds the grey values.
/// </summary>
internal enum EffectKind
{
    None,
    Color,
    Grayscale,
    BlackWhite
}
