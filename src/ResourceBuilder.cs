/// <summary>
/// Makes package parts of the resources a written document collected.
/// </summary>
internal static class ResourceBuilder
{
    /// <summary>
    /// A font part under the given name holding the font file the encoder writes: the glyphs it
    /// recorded with their character map, or the whole font when wholeFont is set. The content
    /// type is the one the library's own font resources carry.
    /// </summary>
    internal static TicketOptions CreateFontPart(CharacterCodeEncoder encoder, string name, bool wholeFont)
    {
        TicketOptions part = new TicketOptions(name, "font");
        encoder.WriteFont(part.GetStream(), true, wholeFont);
        return part;
    }
}
