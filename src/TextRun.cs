/// <summary>
/// A run of text among the passes of a paragraph; the glyph steps made from it keep it as their
/// owner.
/// </summary>
internal abstract class TextRun
{
}
