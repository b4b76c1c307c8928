/// <summary>
/// One hint edge of a figure (a control edge or a stem edge), held in an <see cref="Item"/>.
/// </summary>
internal interface OutlineElement
{
}
