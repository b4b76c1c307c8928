/*
 * Substitutes a single glyph in a glyph run when the font file's coverage lists it. The coverage
 * index picks the substitute at the same position in the font file's substitute list, the run
 * entry is replaced in place, and the position moves past it.
 */
namespace Aspose.Xps
{
    using Aspose.Rendering.Pdf;

    internal sealed class GlyphResolver : IPositionFinder
    {
        private FontFile fontFile;
        private LayoutOptions options;

        internal GlyphResolver(FontFile fontFile, LayoutOptions options)
        {
            this.fontFile = fontFile;
            this.options = options;
        }

        public bool TryFind(GlyphRun run, ref int position)
        {
            int index = fontFile.GetCoverage().IndexOf(run.GlyphAt(position).GetGlyph());
            if (index == -1)
            {
                // The position is left unchanged when the glyph is not covered.
                return false;
            }

            return ReplaceGlyph(run, ref position, index);
        }

        private bool ReplaceGlyph(GlyphRun run, ref int position, int index)
        {
            // A coverage index that has no matching substitute means the table is inconsistent, so
            // an InvalidTableException is thrown instead of indexing past the list.
            if (index > fontFile.GetSubstituteCount() - 1)
            {
                throw new InvalidTableException(string.Format(StringTable.Lookup(-823278176), fontFile.Describe()));
            }

            run.Glyphs()[position] = new GlyphEntry(new CodePointRange(fontFile.GetSubstitutes()[index]));
            position++;
            return true;
        }
    }
}
