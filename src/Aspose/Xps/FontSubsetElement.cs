/*
 * Represents one subset font object in PDF output. Text is encoded through ScanText or
 * WriteTextGlyphs, and the encoder's character-to-code table (rwq) then drives the widths array,
 * the embedded font data and a CMap stream that maps codes back to characters. WriteTo emits the
 * font dictionary first, followed by the report object and the CMap stream that the dictionary
 * references. The outlined flag, chosen once in the constructor, is passed to the encoder and
 * again to WriteData.
 */
namespace Aspose.Xps
{
    using Aspose.Rendering.Pdf;
    using System.Drawing;
    using System.IO;
    using System.Text;

    internal sealed class FontSubsetElement : StyledFontBase
    {
        private readonly StatusReportWriter reportWriter;
        private readonly ContentStreamBuilder contentBuilder;
        private readonly CharacterCodeEncoder encoder;

        public FontSubsetElement(DocumentContext3 context, FontStyle style, FontMetrics2 fontMetrics, TextRenderState state, RenderFlags flags) : base(context, style, fontMetrics, state)
        {
            reportWriter = new StatusReportWriter(context, this);
            contentBuilder = new ContentStreamBuilder(context);
            // The font counts as outlined when bit value 4 is set in flags.
            this.SetOutlined(BitFlags.HasFlags((int)flags, 4));
            displayName = BuildDisplayName();
            // The third encoder argument is true only for a non-outlined font when the save
            // options ask for Pdf15 compliance.
            encoder = new CharacterCodeEncoder(fontMetrics, IsOutlined(), !IsOutlined() && context.GetSaveOptions().GetCompliance() == Aspose.Rendering.Pdf.PdfComplianceCore.Pdf15);
            // Encodes 'A' before any text, so the encoder's table holds that character from the
            // start.
            encoder.EncodeCharacter('A');
        }

        internal bool ScanText(string text, NumberFormatter formatter)
        {
            bool hasMissing = false;

            for (int index = 0; index < text.Length; index++)
            {
                char character = text[index];
                int code = encoder.EncodeCharacter(character);
                // A code of 0 is both written and reported as missing, while a negative code is
                // only reported, so the result is true if any character maps to 0 or below.
                if (code >= 0)
                {
                    formatter.WriteHexCode(code);
                }

                if (code <= 0)
                {
                    hasMissing = true;
                }
            }

            return hasMissing;
        }

        internal bool WriteTextGlyphs(string text, int[] adjustments, ContentStreamBuilder builder)
        {
            bool hasMissing = false;

            for (int index = 0; index < text.Length; index++)
            {
                char character = text[index];
                int code = encoder.EncodeCharacter(character);

                if (code >= 0)
                {
                    builder.Write(StringTable.Lookup(-823263761));
                    builder.WriteHexCode(code);
                    builder.WriteToken(StringTable.Lookup(-823263769));

                    // adjustments is indexed by character position, so when it is given it must be
                    // at least as long as text.
                    if (adjustments != null)
                    {
                        GlyphMetrics2 glyph = metrics.GetCharMap().GetGlyph(character);
                        // int.MinValue selects a fixed token instead of a number; otherwise the
                        // glyph's Height() minus the adjustment, converted by ToUnits, is written.
                        builder.WriteToken(adjustments[index] == int.MinValue ? StringTable.Lookup(-823350404) : this.ToUnits(glyph.Height() - adjustments[index]).ToString());
                    }
                }

                if (code <= 0)
                {
                    hasMissing = true;
                }
            }

            return hasMissing;
        }

        public override void WriteData(Stream stream)
        {
            encoder.WriteFont(stream, false, IsOutlined());
        }

        internal string BuildWidthsArray(int defaultWidth)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('[');
            // Only characters whose width differs from defaultWidth are listed, each as its code
            // followed by the width in brackets. With a default of 1000, a width of 1000 is left
            // out and a width of 600 is written after its code; if every width matches, the result
            // is just the empty brackets.
            for (int index = 0; index < encoder.rwq().Count; index++)
            {
                int width;
                char character = (char)encoder.rwq().Keys[index];
                int code = encoder.rwq().Values[index];
                GlyphMetrics2 glyph = metrics.GetCharMap().GetGlyph(character);
                width = this.ToUnits(glyph.Height());
                if (width != defaultWidth)
                {
                    builder.Append(NumberFormatter2.nwy(code));
                    builder.Append('[');
                    builder.Append(NumberFormatter2.nwy(width));
                    builder.Append(']');
                }
            }

            builder.Append(']');
            return builder.ToString();
        }

        public override void WriteTo(ContentWriter writer)
        {
            // The dictionary is written first and holds references to the report object and the
            // CMap stream, which are written after it.
            WriteFontDictionary(writer);
            reportWriter.WriteTo(writer);
            WriteCMap(writer);
        }

        protected override string GetSubsetPrefix()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append('F');
            string digits = string.Format(StringTable.Lookup(-823307983), GetObjectNumber());
            for (int index = 0; index < digits.Length; index++)
            {
                // Shifting by 17 turns the digits 0 to 9 into the letters A to J, so an object
                // number formatted as 12 gives the prefix FBC.
                builder.Append((char)(digits[index] + 17));
            }

            return builder.ToString();
        }

        private void WriteFontDictionary(ContentWriter writer)
        {
            writer.BeginObject(this);
            writer.BeginDictionary();
            writer.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823297037));
            writer.WriteEntry(StringTable.Lookup(-823297955), StringTable.Lookup(-823307996));
            writer.WriteEntry(StringTable.Lookup(-823308197), StringTable.Lookup(-823307813));
            writer.WriteEntry(StringTable.Lookup(-823296156), string.Format(StringTable.Lookup(-823297049), displayName));
            writer.WriteEntry(StringTable.Lookup(-823307835), string.Format(StringTable.Lookup(-823307790), reportWriter.GetReference()));
            writer.WriteEntry(StringTable.Lookup(-823307802), contentBuilder.GetReference());
            writer.EndDictionary();
            writer.EndObject();
        }

        private void WriteCMap(ContentWriter writer)
        {
            // The code mappings are written between these fixed opening lines and the fixed
            // closing lines, and the whole stream is then passed to writer.
            contentBuilder.WriteLine(StringTable.Lookup(-823307887));
            contentBuilder.WriteLine(StringTable.Lookup(-823307862));
            contentBuilder.WriteLine(StringTable.Lookup(-823306666));
            contentBuilder.WriteLine(StringTable.Lookup(-823306682));
            contentBuilder.WriteLine(StringTable.Lookup(-823306643));
            contentBuilder.WriteLine(StringTable.Lookup(-823306730));
            contentBuilder.WriteLine(StringTable.Lookup(-823306692));
            contentBuilder.WriteLine(StringTable.Lookup(-823306712));
            contentBuilder.WriteLine(StringTable.Lookup(-823306529));
            contentBuilder.WriteLine(StringTable.Lookup(-823306505));
            contentBuilder.WriteLine(StringTable.Lookup(-823306595));
            contentBuilder.WriteLine(StringTable.Lookup(-823306623));
            contentBuilder.WriteLine(StringTable.Lookup(-823306574));
            WriteCodeMappings();
            contentBuilder.WriteLine(StringTable.Lookup(-823306406));
            contentBuilder.WriteLine(StringTable.Lookup(-823306424));
            contentBuilder.WriteLine(StringTable.Lookup(-823274881));
            contentBuilder.WriteLine(StringTable.Lookup(-823274881));
            contentBuilder.WriteTo(writer);
        }

        private void WriteCodeMappings()
        {
            SortedKeyValueList codeMap = BuildCodeMap();
            // The count written first equals the number of mapping lines that follow, one per
            // code.
            contentBuilder.WriteFormat(StringTable.Lookup(-823306476), NumberFormatter2.nwy(codeMap.GetCount()));
            for (int index = 0; index < codeMap.GetCount(); index++)
            {
                int code = codeMap.GetKeyAt(index);
                int character = (int)codeMap.GetValueAt(index);
                contentBuilder.WriteFormat(StringTable.Lookup(-823306494), NumberFormatter2.FormatHex(code), NumberFormatter2.FormatHex(character));
            }

            contentBuilder.WriteLine(StringTable.Lookup(-823306451));
        }

        private SortedKeyValueList BuildCodeMap()
        {
            // Inverts the encoder's character-to-code table into code-to-character entries, so the
            // CMap lists each code with the character it stands for.
            SortedKeyValueList codeMap = new SortedKeyValueList();
            for (int index = 0; index < encoder.rwq().Count; index++)
            {
                int character = (int)encoder.rwq().Keys[index];
                int code = (int)encoder.rwq().Values[index];
                codeMap[code] = character;
            }

            return codeMap;
        }
    }
}
