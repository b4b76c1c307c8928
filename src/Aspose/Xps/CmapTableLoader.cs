/*
 * Fills a 256-slot code mapping for a CFF font, recording for each one-byte character code both
 * the glyph index and the string id of that glyph's name. A top dictionary Encoding value above 1
 * is an offset to a custom encoding, read in format 0 (a list of codes) or format 1 (ranges) and
 * optionally followed by supplements. Values 0 and 1 select the standard or expert table from
 * EncodingRegistry, whose string ids are then matched against the charset. Glyph string ids come
 * from the charset's by-glyph table, and the mapping arrays must hold at least 256 entries.
 */
namespace Aspose.Xps
{
    internal sealed class CmapTableLoader
    {
        private SubStreamReader reader;
        private CffFont font;

        public CmapTableLoader(CffFont font, SubStreamReader reader)
        {
            this.reader = reader;
            this.font = font;
        }

        public void FillMappings(CmapMapping mapping)
        {
            int code;
            ushort glyphIndex;
            int offset;
            ushort searchIndex;
            int standardCode, expertCode;
            ushort candidate, rangeGlyph;
            // Number of charstrings; every glyph index stored must be below this, so an encoding
            // naming more glyphs than the font has is trimmed.
            int glyphCount = font.GetCharStringIndex().GetCharStrings().GetCount();
            int rangeIndex, supplementIndex;
            byte format, encodingFormat, codeByte, firstCode, supplementCode;
            ushort sid;
            bool found;

            // Values above 1 are offsets into the font data, while 0 and 1 name the predefined
            // encodings handled in the else branch.
            if (font.GetDefaultStyle().GetTopDict().Encoding > 1)
            {
                reader.Seek(font.GetDefaultStyle().GetTopDict().Encoding);
                format = reader.ReadByte();
                // The low seven bits give the format, and the top bit, tested after the switch,
                // says supplements follow.
                encodingFormat = (byte)(format & 0x7f);

                switch (encodingFormat)
                {
                    case 0:
                        {
                            byte codeCount = reader.ReadByte();
                            // Format 0 gives glyph 1 onward the next code byte in order: with
                            // codes 0x41 0x42, glyph 1 gets 0x41 and glyph 2 gets 0x42, and glyph
                            // 0 is never given a code.
                            for (glyphIndex = 1; glyphIndex <= codeCount; glyphIndex++)
                            {
                                codeByte = reader.ReadByte();

                                // The code byte is consumed even when the glyph is past the
                                // charstring count, which keeps the reader aligned for any
                                // supplements.
                                if (glyphIndex < glyphCount)
                                {
                                    mapping.GlyphIndexes[codeByte] = glyphIndex;
                                    mapping.NameIds[codeByte] = font.GetCharStringIndex().GetCharset().GetIdsByGlyph()[glyphIndex];
                                }
                            }

                            break;
                        }
                    case 1:
                        {
                            byte rangeCount = reader.ReadByte();
                            // Glyph numbering starts at 1 and continues across all ranges.
                            rangeGlyph = (ushort)1;
                            for (rangeIndex = 0; rangeIndex < rangeCount; rangeIndex++)
                            {
                                firstCode = reader.ReadByte();
                                byte codesLeft = reader.ReadByte();

                                // A range covers its first code plus codesLeft more: first 0x41
                                // with 2 left maps 0x41 to 0x43 onto the next three glyphs, and
                                // the next range resumes at the glyph after those.
                                for (offset = 0; offset < codesLeft + 1; offset++)
                                {
                                    code = firstCode + offset;
                                    // Codes past 0xff and glyphs past the charstring count are
                                    // skipped, but rangeGlyph still advances so later entries keep
                                    // their positions.
                                    if (code <= 0xff && rangeGlyph < glyphCount)
                                    {
                                        mapping.GlyphIndexes[code] = rangeGlyph;
                                        mapping.NameIds[code] = font.GetCharStringIndex().GetCharset().GetIdsByGlyph()[rangeGlyph];
                                    }

                                    rangeGlyph++;
                                }
                            }

                            break;
                        }
                }

                if ((format & 0x80) != 0)
                {
                    // Each supplement is a code byte and a two-byte string id that gives a glyph
                    // an extra code; the glyph is found by a linear search of the charset starting
                    // at glyph 0.
                    byte supplementCount = reader.ReadByte();
                    for (supplementIndex = 0; supplementIndex < supplementCount; supplementIndex++)
                    {
                        supplementCode = reader.ReadByte();
                        sid = reader.ReadUInt16();
                        // The string id is stored even if no glyph carries it, in which case GlyphIndexes
                        // keeps its earlier value.
                        mapping.NameIds[supplementCode] = sid;

                        for (searchIndex = 0; searchIndex < glyphCount; searchIndex++)
                        {
                            if (font.GetCharStringIndex().GetCharset().GetIdsByGlyph()[searchIndex] == sid)
                            {
                                mapping.GlyphIndexes[supplementCode] = searchIndex;
                                break;
                            }
                        }
                    }

                    return;
                }
            }
            else
            {
                // Every code's string id is filled from the predefined table first, then the loop
                // below resolves those ids to glyphs.
                switch (font.GetDefaultStyle().GetTopDict().Encoding)
                {
                    case 0:
                        for (standardCode = 0; standardCode <= 0xff; standardCode++)
                        {
                            mapping.NameIds[standardCode] = EncodingRegistry.GetInstance().GetStandardEncoding().GetStringId((byte)standardCode);
                        }

                        break;
                    case 1:
                        for (expertCode = 0; expertCode <= 0xff; expertCode++)
                        {
                            mapping.NameIds[expertCode] = EncodingRegistry.GetInstance().GetExpertEncoding().GetStringId((byte)expertCode);
                        }

                        break;
                }

                for (code = 0; code <= 0xff; code++)
                {
                    // A string id of 0 marks an unused code, which is left untouched.
                    if (mapping.NameIds[code] != 0)
                    {
                        found = false;
                        // The first glyph from 1 whose charset id matches wins, so each code costs
                        // up to glyphCount comparisons.
                        for (candidate = 1; candidate < glyphCount; candidate++)
                        {
                            if (font.GetCharStringIndex().GetCharset().GetIdsByGlyph()[candidate] == mapping.NameIds[code])
                            {
                                mapping.GlyphIndexes[code] = candidate;
                                found = true;
                                break;
                            }
                        }

                        // A name the font lacks clears both slots, so no code is left pointing at
                        // a missing glyph.
                        if (!found)
                        {
                            mapping.GlyphIndexes[code] = 0;
                            mapping.NameIds[code] = 0;
                        }
                    }
                }
            }
        }
    }
}
