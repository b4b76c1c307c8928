/// <summary>
/// Collects the glyphs a composite glyph is made of.
/// </summary>
internal interface IComponentVisitor
{
    bool Contains(CodePointRange glyph);

    void Add(CodePointRange glyph);
}
