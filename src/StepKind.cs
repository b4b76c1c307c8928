/// <summary>
/// What a layout step is, which decides the kind of segment it is placed in.
/// </summary>
internal enum StepKind
{
    Leading = 0,
    Constant = 1,
    Owner = 2,
}
