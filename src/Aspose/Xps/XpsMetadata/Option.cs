/*
 * A named choice within a feature, holding an ordered list of scored properties and properties
 * that is filled from code or parsed from XML, then written back by ToXmlNode in list order.
 * Unlike Feature, it has no lock, so nothing stops Add from appending. The nested PageMediaSize
 * type supplies a table of preset media sizes, plus internal constructors that derive a size
 * option from measurements. Each of these stores the width and height as two ScoredProperty items
 * with integer values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    public class Option : IFeatureItem, IEnumerable<IOptionItem>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Stays null when the option is built without a name or parsed from an element without the
        /// name attribute.
        /// </summary>
        private readonly string optionName;
        private readonly List<IOptionItem> properties = new List<IOptionItem>();

        /// <summary>
        /// The chained constructor fills the list before the name is assigned; the name is not
        /// checked, so null or empty is kept as given.
        /// </summary>
        public Option(string name, params IOptionItem[] properties) : this(properties)
        {
            optionName = name;
        }

        public Option(params IOptionItem[] properties)
        {
            if ((properties != null) && (properties.Length != 0))
            {
                // The list is a new List built from the array's elements, so later changes to the
                // array's slots do not reach the option. A null or empty array keeps the
                // initializer's empty list.
                this.properties = new List<IOptionItem>(properties);
            }
        }

        /// <summary>
        /// Unlike Feature, the name attribute is optional here. Only scored-property and property
        /// children are kept, matched by local name; the property lookup is the one Feature also
        /// uses, so both recognise the same element name.
        /// </summary>
        internal Option(XmlNode node)
        {
            if (node.Attributes[StringTable.Lookup(-823266427)] != null)
            {
                optionName = node.Attributes[StringTable.Lookup(-823266427)].Value;
            }

            foreach (XmlNode node1 in node)
            {
                var localName = node1.LocalName;
                if (localName == StringTable.Lookup(-823222666))
                {
                    properties.Add(new ScoredProperty(node1));
                }
                else if (localName == StringTable.Lookup(-823223928))
                {
                    properties.Add(new Property(node1));
                }
            }
        }

        public void Add(params IOptionItem[] properties)
        {
            // There is no lock check, so every call appends, even on the shared PageMediaSize
            // presets. A null array throws ArgumentNullException from AddRange; a call with no
            // arguments appends nothing.
            this.properties.AddRange(properties);
        }

        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            // Uses the same namespace lookup as Feature and ParameterInit, so all three element
            // kinds share one namespace.
            var element = xmldoc.CreateElement(StringTable.Lookup(-823215479), StringTable.Lookup(-823217119));
            // string.IsNullOrEmpty skips both null and empty names, so an unnamed option is
            // written without the attribute and parses back with a null name.
            if (!string.IsNullOrEmpty(optionName))
            {
                element.SetAttribute(StringTable.Lookup(-823266427), optionName);
            }

            // Items are written in list order; items that are neither ScoredProperty nor Property,
            // null included, produce no child.
            foreach (var p in properties)
            {
                if (p is ScoredProperty)
                {
                    element.AppendChild(((ScoredProperty)p).ToXmlNode(xmldoc));
                }

                if (p is Property)
                {
                    element.AppendChild(((Property)p).ToXmlNode(xmldoc));
                }
            }

            return element;
        }

        /// <summary>
        /// Unlike Feature.ToString, this can return null for an unnamed option, which string
        /// concatenation treats as empty.
        /// </summary>
        public override string ToString()
        {
            return optionName;
        }

        /// <summary>
        /// Gives positional access in list order; an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal IOptionItem this[int index] { get { return properties[index]; } }

        #region IEnumerable<IOptionItem> Members

        public IEnumerator<IOptionItem> GetEnumerator()
        {
            // Boxing List<T>'s struct enumerator through the as-cast never yields null.
            return (properties.GetEnumerator() as IEnumerator<IOptionItem>);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Media-size options. The presets carry fixed names and take their measurements from
        /// MediaSizeConverter; the internal constructors work the other way and derive the name
        /// from measurements. Either way, the option ends with two ScoredProperty items, width
        /// first and height second.
        /// </summary>
        public sealed class PageMediaSize : Option
        {
            /// <summary>
            /// These 119 presets are initialized in textual order the first time PageMediaSize is
            /// used, so every one runs MediaSizeConverter.Convert and the unit conversion at that
            /// moment. An exception in any of them surfaces as a TypeInitializationException and
            /// leaves the whole type unusable.
            /// </summary>
            public static readonly PageMediaSize ISOA3 = new PageMediaSize(StringTable.Lookup(-823220081));
            public static readonly PageMediaSize ISOA4 = new PageMediaSize(StringTable.Lookup(-823220033));
            public static readonly PageMediaSize ISOA5 = new PageMediaSize(StringTable.Lookup(-823220049));
            public static readonly PageMediaSize ISOB4 = new PageMediaSize(StringTable.Lookup(-823219873));
            public static readonly PageMediaSize ISOB5Envelope = new PageMediaSize(StringTable.Lookup(-823219889));
            public static readonly PageMediaSize PRC5Envelope = new PageMediaSize(StringTable.Lookup(-823219849));
            public static readonly PageMediaSize NorthAmericaExecutive = new PageMediaSize(StringTable.Lookup(-823219940));
            public static readonly PageMediaSize OtherMetricFolio = new PageMediaSize(StringTable.Lookup(-823219908));
            public static readonly PageMediaSize NorthAmerica11x17 = new PageMediaSize(StringTable.Lookup(-823219935));
            public static readonly PageMediaSize NorthAmericaLegal = new PageMediaSize(StringTable.Lookup(-823219771));
            public static readonly PageMediaSize NorthAmericaLetter = new PageMediaSize(StringTable.Lookup(-823219735));
            public static readonly PageMediaSize NorthAmerica10x14 = new PageMediaSize(StringTable.Lookup(-823219828));
            public static readonly PageMediaSize NorthAmerica8x10 = new PageMediaSize(StringTable.Lookup(-823219792));
            public static readonly PageMediaSize NorthAmericaStatement = new PageMediaSize(StringTable.Lookup(-823218603));
            public static readonly PageMediaSize ISODLEnvelope = new PageMediaSize(StringTable.Lookup(-823218571));
            public static readonly PageMediaSize ISOA5Extra = new PageMediaSize(StringTable.Lookup(-823218659));
            public static readonly PageMediaSize ISOB10 = new PageMediaSize(StringTable.Lookup(-823218680));
            public static readonly PageMediaSize ISOB9 = new PageMediaSize(StringTable.Lookup(-823218629));
            public static readonly PageMediaSize ISOB8 = new PageMediaSize(StringTable.Lookup(-823218645));
            public static readonly PageMediaSize ISOA10 = new PageMediaSize(StringTable.Lookup(-823218469));
            public static readonly PageMediaSize ISOA9 = new PageMediaSize(StringTable.Lookup(-823218486));
            public static readonly PageMediaSize ISOB7 = new PageMediaSize(StringTable.Lookup(-823218438));
            public static readonly PageMediaSize ISOB1 = new PageMediaSize(StringTable.Lookup(-823218454));
            public static readonly PageMediaSize ISOB0 = new PageMediaSize(StringTable.Lookup(-823218534));
            public static readonly PageMediaSize ISOB3 = new PageMediaSize(StringTable.Lookup(-823218550));
            public static readonly PageMediaSize ISOB2 = new PageMediaSize(StringTable.Lookup(-823218502));
            public static readonly PageMediaSize ISOA6 = new PageMediaSize(StringTable.Lookup(-823218518));
            public static readonly PageMediaSize ISOA1 = new PageMediaSize(StringTable.Lookup(-823218342));
            public static readonly PageMediaSize ISOA0 = new PageMediaSize(StringTable.Lookup(-823218358));
            public static readonly PageMediaSize ISOA2 = new PageMediaSize(StringTable.Lookup(-823218310));
            public static readonly PageMediaSize ISOA4Extra = new PageMediaSize(StringTable.Lookup(-823218326));
            public static readonly PageMediaSize ISOC7 = new PageMediaSize(StringTable.Lookup(-823218415));
            public static readonly PageMediaSize ISOC6 = new PageMediaSize(StringTable.Lookup(-823218431));
            public static readonly PageMediaSize ISOA8 = new PageMediaSize(StringTable.Lookup(-823218383));
            public static readonly PageMediaSize ISOA7 = new PageMediaSize(StringTable.Lookup(-823218399));
            public static readonly PageMediaSize ISOB5Extra = new PageMediaSize(StringTable.Lookup(-823218223));
            public static readonly PageMediaSize ISOB4Envelope = new PageMediaSize(StringTable.Lookup(-823218180));
            public static readonly PageMediaSize ISOA3Extra = new PageMediaSize(StringTable.Lookup(-823218204));
            public static readonly PageMediaSize ISOC6C5Envelope = new PageMediaSize(StringTable.Lookup(-823218285));
            public static readonly PageMediaSize ISOSRA3 = new PageMediaSize(StringTable.Lookup(-823218251));
            public static readonly PageMediaSize ISOC10 = new PageMediaSize(StringTable.Lookup(-823218265));
            public static readonly PageMediaSize ISOC9 = new PageMediaSize(StringTable.Lookup(-823219114));
            public static readonly PageMediaSize ISOC8 = new PageMediaSize(StringTable.Lookup(-823219130));
            public static readonly PageMediaSize ISOC5 = new PageMediaSize(StringTable.Lookup(-823219082));
            public static readonly PageMediaSize ISOC4 = new PageMediaSize(StringTable.Lookup(-823219098));
            public static readonly PageMediaSize ISOC1 = new PageMediaSize(StringTable.Lookup(-823219178));
            public static readonly PageMediaSize ISOC0 = new PageMediaSize(StringTable.Lookup(-823219194));
            public static readonly PageMediaSize ISOC3 = new PageMediaSize(StringTable.Lookup(-823219146));
            public static readonly PageMediaSize ISOC2 = new PageMediaSize(StringTable.Lookup(-823219162));
            /// <summary>
            /// Each field is a single shared instance, and Option has no lock, so anything added to
            /// a preset is seen by every later user of that field.
            /// </summary>
            public static readonly PageMediaSize NorthAmericaNumber14Envelope = new PageMediaSize(StringTable.Lookup(-823218986));
            public static readonly PageMediaSize NorthAmericaSuperB = new PageMediaSize(StringTable.Lookup(-823218961));
            public static readonly PageMediaSize NorthAmericaLetterExtra = new PageMediaSize(StringTable.Lookup(-823219054));
            public static readonly PageMediaSize NorthAmericaDSheet = new PageMediaSize(StringTable.Lookup(-823219028));
            public static readonly PageMediaSize NorthAmericaNumber12Envelope = new PageMediaSize(StringTable.Lookup(-823218861));
            public static readonly PageMediaSize NorthAmerica4x6 = new PageMediaSize(StringTable.Lookup(-823218840));
            public static readonly PageMediaSize NorthAmerica4x8 = new PageMediaSize(StringTable.Lookup(-823218926));
            public static readonly PageMediaSize NorthAmericaMonarchEnvelope = new PageMediaSize(StringTable.Lookup(-823218892));
            public static readonly PageMediaSize NorthAmerica10x11 = new PageMediaSize(StringTable.Lookup(-823218734));
            public static readonly PageMediaSize NorthAmericaPersonalEnvelope = new PageMediaSize(StringTable.Lookup(-823218698));
            public static readonly PageMediaSize NorthAmericaQuarto = new PageMediaSize(StringTable.Lookup(-823218801));
            public static readonly PageMediaSize NorthAmericaNumber10Envelope = new PageMediaSize(StringTable.Lookup(-823218766));
            public static readonly PageMediaSize NorthAmericaNumber11Envelope = new PageMediaSize(StringTable.Lookup(-823217589));
            public static readonly PageMediaSize NorthAmericaCSheet = new PageMediaSize(StringTable.Lookup(-823217568));
            public static readonly PageMediaSize NorthAmerica9x11 = new PageMediaSize(StringTable.Lookup(-823217657));
            public static readonly PageMediaSize NorthAmerica10x12 = new PageMediaSize(StringTable.Lookup(-823217624));
            public static readonly PageMediaSize NorthAmericaGermanStandardFanfold = new PageMediaSize(StringTable.Lookup(-823217460));
            public static readonly PageMediaSize NorthAmericaArchitectureDSheet = new PageMediaSize(StringTable.Lookup(-823217440));
            public static readonly PageMediaSize NorthAmericaSuperA = new PageMediaSize(StringTable.Lookup(-823217477));
            public static readonly PageMediaSize NorthAmericaArchitectureASheet = new PageMediaSize(StringTable.Lookup(-823217314));
            public static readonly PageMediaSize NorthAmericaNumber9Envelope = new PageMediaSize(StringTable.Lookup(-823217295));
            public static readonly PageMediaSize NorthAmericaTabloidExtra = new PageMediaSize(StringTable.Lookup(-823217393));
            public static readonly PageMediaSize NorthAmericaLetterPlus = new PageMediaSize(StringTable.Lookup(-823217368));
            public static readonly PageMediaSize NorthAmerica14x17 = new PageMediaSize(StringTable.Lookup(-823217205));
            public static readonly PageMediaSize NorthAmerica5x7 = new PageMediaSize(StringTable.Lookup(-823217169));
            public static readonly PageMediaSize NorthAmericaArchitectureBSheet = new PageMediaSize(StringTable.Lookup(-823217263));
            public static readonly PageMediaSize NorthAmericaArchitectureCSheet = new PageMediaSize(StringTable.Lookup(-823217240));
            public static readonly PageMediaSize NorthAmericaGermanLegalFanfold = new PageMediaSize(StringTable.Lookup(-823218109));
            public static readonly PageMediaSize NorthAmericaArchitectureESheet = new PageMediaSize(StringTable.Lookup(-823218150));
            public static readonly PageMediaSize NorthAmericaESheet = new PageMediaSize(StringTable.Lookup(-823218131));
            /// <summary>
            /// A preset's width and height values are computed once, at type initialization, and
            /// are stored rather than recomputed on later use.
            /// </summary>
            public static readonly PageMediaSize PRC2Envelope = new PageMediaSize(StringTable.Lookup(-823217968));
            public static readonly PageMediaSize PRC7Envelope = new PageMediaSize(StringTable.Lookup(-823217927));
            public static readonly PageMediaSize PRC8Envelope = new PageMediaSize(StringTable.Lookup(-823217946));
            public static readonly PageMediaSize PRC6Envelope = new PageMediaSize(StringTable.Lookup(-823218033));
            public static readonly PageMediaSize PRC4Envelope = new PageMediaSize(StringTable.Lookup(-823217996));
            public static readonly PageMediaSize PRC1Envelope = new PageMediaSize(StringTable.Lookup(-823217827));
            public static readonly PageMediaSize PRC16K = new PageMediaSize(StringTable.Lookup(-823217846));
            public static readonly PageMediaSize PRC32KBig = new PageMediaSize(StringTable.Lookup(-823217803));
            public static readonly PageMediaSize PRC32K = new PageMediaSize(StringTable.Lookup(-823217823));
            public static readonly PageMediaSize PRC3Envelope = new PageMediaSize(StringTable.Lookup(-823217904));
            /// <summary>
            /// Field names are only identifiers; the option's actual name is whatever
            /// StringTable.Lookup returns for the given id, and that name is what
            /// MediaSizeConverter receives.
            /// </summary>
            public static readonly PageMediaSize JapanLPhoto = new PageMediaSize(StringTable.Lookup(-823217863));
            public static readonly PageMediaSize JapanYou3Envelope = new PageMediaSize(StringTable.Lookup(-823217881));
            public static readonly PageMediaSize JapanHagakiPostcard = new PageMediaSize(StringTable.Lookup(-823217717));
            public static readonly PageMediaSize JapanDoubleHagakiPostcard = new PageMediaSize(StringTable.Lookup(-823217687));
            public static readonly PageMediaSize JapanYou1Envelope = new PageMediaSize(StringTable.Lookup(-823217787));
            public static readonly PageMediaSize JapanQuadrupleHagakiPostcard = new PageMediaSize(StringTable.Lookup(-823217751));
            public static readonly PageMediaSize Japan2LPhoto = new PageMediaSize(StringTable.Lookup(-823216570));
            public static readonly PageMediaSize JapanYou4Envelope = new PageMediaSize(StringTable.Lookup(-823216529));
            public static readonly PageMediaSize JapanKaku2Envelope = new PageMediaSize(StringTable.Lookup(-823216621));
            public static readonly PageMediaSize JapanChou4Envelope = new PageMediaSize(StringTable.Lookup(-823216586));
            public static readonly PageMediaSize JapanKaku3Envelope = new PageMediaSize(StringTable.Lookup(-823216427));
            public static readonly PageMediaSize JapanChou3Envelope = new PageMediaSize(StringTable.Lookup(-823216392));
            public static readonly PageMediaSize JapanYou6Envelope = new PageMediaSize(StringTable.Lookup(-823216481));
            public static readonly PageMediaSize JISB10 = new PageMediaSize(StringTable.Lookup(-823216509));
            public static readonly PageMediaSize JISB8 = new PageMediaSize(StringTable.Lookup(-823216462));
            public static readonly PageMediaSize JISB9 = new PageMediaSize(StringTable.Lookup(-823216478));
            public static readonly PageMediaSize JISB2 = new PageMediaSize(StringTable.Lookup(-823216302));
            public static readonly PageMediaSize JISB3 = new PageMediaSize(StringTable.Lookup(-823216318));
            public static readonly PageMediaSize JISB0 = new PageMediaSize(StringTable.Lookup(-823216270));
            public static readonly PageMediaSize JISB1 = new PageMediaSize(StringTable.Lookup(-823216286));
            public static readonly PageMediaSize JISB6 = new PageMediaSize(StringTable.Lookup(-823216366));
            public static readonly PageMediaSize JISB7 = new PageMediaSize(StringTable.Lookup(-823216382));
            public static readonly PageMediaSize JISB4 = new PageMediaSize(StringTable.Lookup(-823216334));
            public static readonly PageMediaSize JISB5 = new PageMediaSize(StringTable.Lookup(-823216350));
            public static readonly PageMediaSize BusinessCard = new PageMediaSize(StringTable.Lookup(-823216174));
            public static readonly PageMediaSize OtherMetricA4Plus = new PageMediaSize(StringTable.Lookup(-823216133));
            public static readonly PageMediaSize CreditCard = new PageMediaSize(StringTable.Lookup(-823216225));
            public static readonly PageMediaSize OtherMetricInviteEnvelope = new PageMediaSize(StringTable.Lookup(-823216246));
            public static readonly PageMediaSize OtherMetricA3Plus = new PageMediaSize(StringTable.Lookup(-823216218));
            public static readonly PageMediaSize OtherMetricItalianEnvelope = new PageMediaSize(StringTable.Lookup(-823217078));

            /// <summary>
            /// Converts the looked-up name to a size, then turns its Width and Height into integers
            /// through UnitConverter.CentimetresToRoundedUnits before storing them; the base call
            /// leaves the list empty, so these two are the only items.
            /// </summary>
            private PageMediaSize(string name) : base(name)
            {
                var pagesize = MediaSizeConverter.Convert(name);
                // The width goes in before the height, so the indexer returns the width at 0 and
                // the height at 1.
                Add(
                    new ScoredProperty(StringTable.Lookup(-823216729), new Value.IntegerValue(UnitConverter.CentimetresToRoundedUnits(pagesize.Width))),
                    new ScoredProperty(StringTable.Lookup(-823215496), new Value.IntegerValue(UnitConverter.CentimetresToRoundedUnits(pagesize.Height))));
            }

            /// <summary>
            /// The name comes from scaling both integers with UnitConverter.CentimetresToScale and
            /// converting the resulting SizeF, but the stored width and height are the Size's
            /// integers unchanged. A Size and a SizeF holding the same numbers therefore reach
            /// MediaSizeConverter.Convert with different values, since only this path scales first.
            /// </summary>
            internal PageMediaSize(Size size) : base(MediaSizeConverter.Convert(new SizeF((float)UnitConverter.CentimetresToScale((double)size.Width), (float)UnitConverter.CentimetresToScale((double)size.Height))))
            {
                Add(
                    new ScoredProperty(StringTable.Lookup(-823216729), new Value.IntegerValue(size.Width)),
                    new ScoredProperty(StringTable.Lookup(-823215496), new Value.IntegerValue(size.Height)));
            }

            /// <summary>
            /// Here the floats go to MediaSizeConverter.Convert unscaled for the name, while the
            /// stored values are rounded to integers through
            /// UnitConverter.CentimetresToRoundedUnits, the same conversion the presets use.
            /// </summary>
            internal PageMediaSize(float width, float height) : base(MediaSizeConverter.Convert(new SizeF(width, height)))
            {
                Add(
                    new ScoredProperty(StringTable.Lookup(-823216729), new Value.IntegerValue(UnitConverter.CentimetresToRoundedUnits(width))),
                    new ScoredProperty(StringTable.Lookup(-823215496), new Value.IntegerValue(UnitConverter.CentimetresToRoundedUnits(height))));
            }
        }
    }
}
