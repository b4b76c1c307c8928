/*
 * Job-level counterparts of the document features: a contiguous-duplex feature with three locked
 * presets, and an input-bin feature that stays open unless made through CreateLockedJobBin. Both
 * nested constructors add PickOne only when given more than one option, then append the options to
 * an otherwise empty feature, since the private base constructor passes no properties.
 */
namespace Aspose.Xps.XpsMetadata
{
    public abstract class JobFeature : Feature
    {
        /// <summary>
        /// The options are ignored and the base is given no properties, so each job feature
        /// starts with no items.
        /// </summary>
        private JobFeature(string name, params Option[] options) : base(name, new Property[0]) { }

        public sealed class JobDuplexAllDocumentsContiguously : JobFeature
        {
            public static readonly JobDuplexAllDocumentsContiguously OneSided = new JobDuplexAllDocumentsContiguously(new Option(StringTable.Lookup(-823224131)));
            public static readonly JobDuplexAllDocumentsContiguously TwoSidedShortEdge = new JobDuplexAllDocumentsContiguously(
                new Option(StringTable.Lookup(-823224146), ScoredProperty.DuplexMode.Automatic),
                new Option(StringTable.Lookup(-823224146), ScoredProperty.DuplexMode.Manual),
                new Option(StringTable.Lookup(-823224131)));
            /// <summary>
            /// Same item layout as TwoSidedShortEdge: PickOne, the Automatic and Manual options
            /// under one shared name, then an option named like OneSided.
            /// </summary>
            public static readonly JobDuplexAllDocumentsContiguously TwoSidedLongEdge = new JobDuplexAllDocumentsContiguously(
                new Option(StringTable.Lookup(-823223982), ScoredProperty.DuplexMode.Automatic),
                new Option(StringTable.Lookup(-823223982), ScoredProperty.DuplexMode.Manual),
                new Option(StringTable.Lookup(-823224131)));

            private JobDuplexAllDocumentsContiguously(params Option[] options) : base(StringTable.Lookup(-823223902), options)
            {
                if (options.Length > 1)
                {
                    Add(Property.SelectionType.PickOne);
                }

                AddItems(options);
                // Set last so the preceding Add and AddItems still take effect; after this, both
                // calls are ignored.
                IsLocked = true;
            }
        }

        public sealed class JobInputBin : JobFeature
        {
            public static readonly JobInputBin AutoSelect = CreateLockedJobBin(new Option(StringTable.Lookup(-823215376)));

            public JobInputBin(params Option[] options) : base(StringTable.Lookup(-823215395), options)
            {
                if (options.Length > 1)
                {
                    Add(Property.SelectionType.PickOne);
                }

                AddItems(options);
            }

            internal static JobInputBin CreateLockedJobBin(Option option)
            {
                // The initializer runs after the constructor has added the option, so the bin
                // holds it before being locked.
                return new JobInputBin(option) {IsLocked = true};
            }
        }
    }
}
