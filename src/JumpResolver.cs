/// <summary>
/// Picks an advance value for index i from a font's metric records. It falls back in order to the
/// single record, the record at i, the last advance, the Hhea default, and finally 0.
/// </summary>
internal static class JumpResolver
{
    /// <summary>
    /// Resolves the target identifier for the given index.
    /// </summary>
    /// <param name="slide">Source.</param>
    /// <param name="i">Index.</param>
    /// <returns>Target identifier.</returns>
    internal static int ResolveJumpTarget(FontFile2 slide, int i)
    {
        int result = 0;
        // Without Hmtx data the result is 0 for every index.
        if (slide.Hmtx() == null)
        {
            return result;
        }

        // With exactly one record, that record's advance is used for every index.
        if (slide.Hmtx().Records().Count() == 1)
        {
            result = slide.Hmtx().Records().Get(0).Advance;
        }
        else if (i <= slide.Hmtx().Records().Count() - 1)
        {
            result = slide.Hmtx().Records().Get(i).Advance;
        }
        else
        {
            // Indexes past the records but below the Maxp count share the last advance. Anything
            // further uses the Hhea default when one is present, and otherwise stays 0.
            if (i < slide.Maxp().GetCount())
            {
                result = slide.Hmtx().LastAdvance();
            }
            else
            {
                if (slide.Hhea() != null)
                {
                    result = slide.Hhea().DefaultAdvance();
                }
            }
        }
        return result;
    }
}
