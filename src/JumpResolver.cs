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
        // With no source the result is 0.
        if (slide.ivc().qsp() == null)
        {
            return result;
        }

        // When there is exactly one entry, it is used for every index.
        if (slide.ivc().qsp().jct().jcx() == 1)
        {
            result = slide.ivc().qsp().jct().jcx(0).jcu;
        }
        else if (i <= slide.ivc().qsp().jct().jcx() - 1)
        {
            result = slide.ivc().qsp().jct().jcx(i).jcu;
        }
        else
        {
            // Past the listed entries, indices below the count use a shared fallback. Higher ones
            // use another source, or 0 when that source is null.
            if (i < slide.ivc().qsk().ppc())
            {
                result = slide.ivc().qsp().rec();
            }
            else
            {
                if (slide.ivc().qso() != null)
                {
                    result = slide.ivc().qso().kzq();
                }
            }
        }
        return result;
    }
}
