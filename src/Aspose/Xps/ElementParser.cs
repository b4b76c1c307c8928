/*
 * Reads one element from a token stream into an ElementBuilder or an ElementWriter. Each entry
 * point checks the current local name against the expected element name and returns null on a
 * mismatch. Otherwise it stores the token reader in a field that every helper reads from, then
 * walks the element's children. Known children set offset and extent values: the builder path also
 * takes child offset and extent pairs, while the writer path skips them. Because the reader is
 * held in a field, an instance parses one element at a time.
 */
namespace Aspose.Xps
{
    internal sealed class ElementParser : ElementParserBase
    {
        /// <summary>
        /// Set by each entry point before parsing; the helpers read attributes at its current
        /// position.
        /// </summary>
        private TokenReader2 reader;

        public ElementParser()
        {
        }

        public ElementBuilder ParseElement(TokenReader2 tokenReader)
        {
            if (tokenReader.GetLocalName() != StringTable.Lookup(-823302650))
            {
                return null;
            }

            reader = tokenReader;
            ElementBuilder element = new ElementBuilder();
            ParseChildren(element);
            return element;
        }

        public ElementWriter ParseWriterElement(TokenReader2 tokenReader)
        {
            if (tokenReader.GetLocalName() != StringTable.Lookup(-823302650))
            {
                return null;
            }

            reader = tokenReader;
            ElementWriter element = new ElementWriter();
            ParseChildren(element);
            return element;
        }

        private void ParseChildren(ElementBuilder element)
        {
            ReadAttributes(element);
            // Visits each child in turn, and any unrecognised child is skipped whole by
            // SkipElement so that the next call starts at the following sibling.
            while (reader.MoveToNextChild(StringTable.Lookup(-823302650)))
            {
                string name = reader.GetLocalName();
                if (name == StringTable.Lookup(-823298174))
                {
                    ReadPrimaryValues(element);
                    continue;
                }
                if (name == StringTable.Lookup(-823298124))
                {
                    ReadSecondaryValues(element);
                    continue;
                }
                if (name == StringTable.Lookup(-823298130))
                {
                    // Missing attributes default to 0, as they do for every double read in this
                    // class.
                    element.SetChildOffsetX(reader.GetDoubleAttribute(StringTable.Lookup(-823298986), 0d));
                    element.SetChildOffsetY(reader.GetDoubleAttribute(StringTable.Lookup(-823298999), 0d));
                    continue;
                }
                if (name == StringTable.Lookup(-823298142))
                {
                    element.SetChildExtentX(reader.GetDoubleAttribute(StringTable.Lookup(-823288305), 0d));
                    element.SetChildExtentY(reader.GetDoubleAttribute(StringTable.Lookup(-823288297), 0d));
                    continue;
                }

                reader.SkipElement();
            }
        }

        private void ParseChildren(ElementWriter element)
        {
            ReadAttributes(element);
            while (reader.MoveToNextChild(StringTable.Lookup(-823302650)))
            {
                string name = reader.GetLocalName();
                if (name == StringTable.Lookup(-823298174))
                {
                    ReadPrimaryValues(element);
                    continue;
                }
                if (name == StringTable.Lookup(-823298124))
                {
                    ReadSecondaryValues(element);
                    continue;
                }

                // The writer keeps no child offset or extent, so those children are skipped along
                // with unknown ones.
                reader.SkipElement();
            }
        }

        private void ReadAttributes(ElementWriter element)
        {
            // The flips default to false and the angle to 0 when the attributes are absent, and
            // the angle value goes through Angle.Create.
            element.SetFlipHorizontal(reader.GetBooleanAttribute(StringTable.Lookup(-823299008), false));
            element.SetFlipVertical(reader.GetBooleanAttribute(StringTable.Lookup(-823298956), false));
            element.SetAngle(Angle.Create(reader.GetDoubleAttribute(StringTable.Lookup(-823301504), 0d)));
        }

        private void ReadSecondaryValues(ElementWriter element)
        {
            element.SetExtentX(reader.GetDoubleAttribute(StringTable.Lookup(-823288305), 0d));
            element.SetExtentY(reader.GetDoubleAttribute(StringTable.Lookup(-823288297), 0d));
        }

        private void ReadPrimaryValues(ElementWriter element)
        {
            element.SetOffsetX(reader.GetDoubleAttribute(StringTable.Lookup(-823298986), 0d));
            element.SetOffsetY(reader.GetDoubleAttribute(StringTable.Lookup(-823298999), 0d));
        }
    }
}
