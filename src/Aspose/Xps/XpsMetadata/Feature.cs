/*
 * Tree of print-ticket feature items: a named node whose ordered list holds properties, options
 * and nested features. It is built from code, from parsed XML or by the fixed subclasses, and
 * ToXmlNode writes it back in list order. Constructors fill the list, and setting IsLocked
 * afterwards stops later Add and AddItems calls from changing it. Enumeration and the internal
 * indexer expose the same list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsMetadata
{
    public class Feature : IPrintTicketItem, IFeatureItem, IEnumerable<IFeatureItem>, System.Collections.IEnumerable
    {
        /// <summary>
        /// When true, Add and AddItems silently return without changing the list.
        /// </summary>
        internal bool IsLocked;
        private readonly string featureName;
        private readonly List<IFeatureItem> properties = new List<IFeatureItem>();

        /// <summary>
        /// The chained constructor adds the properties first, so the option goes in after them; a
        /// null option throws only after the name and properties are set.
        /// </summary>
        public Feature(string name, Option option, params Property[] properties) : this(name, properties)
        {
            if (option == null)
            {
                throw new ArgumentException(StringTable.Lookup(-823224025));
            }

            this.properties.Add(option);
        }

        public Feature(string name, Feature feature, params Property[] properties) : this(name, properties)
        {
            if (feature == null)
            {
                throw new ArgumentException(StringTable.Lookup(-823223868));
            }

            this.properties.Add(feature);
        }

        /// <summary>
        /// Two options, for example, give the list PickOne, first option, second option; one option
        /// gives just that option. Add works here because IsLocked is still false during
        /// construction.
        /// </summary>
        internal Feature(string name, params Option[] options)
        {
            featureName = name;
            if ((options == null) || (options.Length == 0))
            {
                throw new ArgumentException(StringTable.Lookup(-823223836));
            }

            if (options.Length > 1)
            {
                Add(Property.SelectionType.PickOne);
            }

            foreach (var o in options)
            {
                properties.Add(o);
            }
        }

        /// <summary>
        /// A null array leaves a feature with only its name.
        /// </summary>
        internal Feature(string name, params Property[] properties)
        {
            featureName = name;
            if (properties == null)
            {
                return;
            }

            foreach (var p in properties)
            {
                this.properties.Add(p);
            }
        }

        /// <summary>
        /// The name attribute is read without a check, so a node lacking it throws
        /// NullReferenceException. Children are matched by local name only, ignoring namespace;
        /// nested features are parsed recursively, and children with other names, text and comments
        /// are skipped.
        /// </summary>
        internal Feature(XmlNode node)
        {
            featureName = node.Attributes[StringTable.Lookup(-823266427)].Value;
            foreach (XmlNode node1 in node)
            {
                var localName = node1.LocalName;
                if (localName == StringTable.Lookup(-823223928))
                {
                    properties.Add(new Property(node1));
                }
                else if (localName == StringTable.Lookup(-823223879))
                {
                    properties.Add(new Option(node1));
                }
                else if (localName == StringTable.Lookup(-823223892))
                {
                    properties.Add(new Feature(node1));
                }
            }
        }

        public string Name
        {
            get { return featureName; }
        }

        /// <summary>
        /// Null, empty or locked calls are ignored without an error, so the caller cannot tell
        /// whether items were added.
        /// </summary>
        public void Add(params IFeatureItem[] items)
        {
            if (IsLocked || (items == null) || (items.Length == 0))
            {
                return;
            }

            properties.AddRange(items);
        }

        /// <summary>
        /// Takes any sequence, which lets constructors pass an Option array directly; it is skipped
        /// when the feature is locked or the source is null.
        /// </summary>
        internal void AddItems(IEnumerable<IFeatureItem> source)
        {
            if ((source == null) || IsLocked)
            {
                return;
            }

            properties.AddRange(source);
        }

        /// <summary>
        /// Items that are none of Property, Option or Feature, null items among them, are not
        /// written.
        /// </summary>
        internal XmlNode ToXmlNode(XmlDocument xmldoc)
        {
            var element = xmldoc.CreateElement(StringTable.Lookup(-823215457), StringTable.Lookup(-823217119));
            element.SetAttribute(StringTable.Lookup(-823266427), Name);
            // Children are written in list order, so a PickOne added first precedes the options;
            // nested features recurse through their own ToXmlNode.
            foreach (var p in properties)
            {
                if (p is Property)
                {
                    element.AppendChild(((Property)p).ToXmlNode(xmldoc));
                }

                if (p is Option)
                {
                    element.AppendChild(((Option)p).ToXmlNode(xmldoc));
                }

                if (p is Feature)
                {
                    element.AppendChild(((Feature)p).ToXmlNode(xmldoc));
                }
            }

            return element;
        }

        public override string ToString()
        {
            return Name;
        }

        internal IFeatureItem this[int index] { get { return properties[index]; } }

        #region IEnumerable<IFeatureItem> Members

        public IEnumerator<IFeatureItem> GetEnumerator()
        {
            // List<T>'s struct enumerator implements IEnumerator<IFeatureItem>, so the as-cast
            // boxes it and never yields null.
            return properties.GetEnumerator() as
                IEnumerator<IFeatureItem>;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public sealed class PageOrientation : Feature
        {
            /// <summary>
            /// Each orientation holds a single option, so no PickOne is added, and the object
            /// initializer locks it after construction.
            /// </summary>
            public static readonly PageOrientation Landscape = CreateLockedOrientation(new Option(StringTable.Lookup(-823215567)));
            public static readonly PageOrientation Portrait = CreateLockedOrientation(new Option(StringTable.Lookup(-823215612)));
            public static readonly PageOrientation ReverseLandscape = CreateLockedOrientation(new Option(StringTable.Lookup(-823224040)));
            public static readonly PageOrientation ReversePortrait = CreateLockedOrientation(new Option(StringTable.Lookup(-823224003)));

            private PageOrientation(params Option[] options) : base(StringTable.Lookup(-823215518), options) { }

            internal static PageOrientation CreateLockedOrientation(Option option)
            {
                return new PageOrientation(option) {IsLocked = true};
            }
        }

        public sealed class PageMediaSize : Feature
        {
            /// <summary>
            /// Goes through the Option-array base constructor, so passing no options throws
            /// ArgumentException, more than one adds PickOne, and the result stays unlocked.
            /// </summary>
            public PageMediaSize(params Option[] options) : base(StringTable.Lookup(-823216705), options) { }
        }
    }
}
