/// <summary>
/// Length units: centimetre, millimetre, Q (quarter millimetre), inch, pica, point, pixel, and a
/// percentage of a reference length.
/// </summary>
internal enum LengthUnit
{
    Cm,
    Mm,
    Q,
    In,
    Pc,
    Pt,
    Px,
    Percentage
}
