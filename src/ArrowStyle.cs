/// <summary>
/// Line-end decorations; each maps to a GDI+ anchor cap.
/// </summary>
internal enum ArrowStyle
{
    None,
    Triangle,
    Stealth,
    Diamond,
    Oval,
    Open
}
