/*
 * Fixed duplex choices and input-bin features at the document level, each built by a nested class
 * that names itself, adds a PickOne selection when given more than one option, then adds the
 * options. The shared private constructor passes an empty property array, so what each nested
 * constructor adds is all the feature holds. Duplex instances are always locked after
 * construction; input bins are locked only when made through CreateLockedBin.
 */
namespace Aspose.Xps.XpsMetadata
{
    public abstract class DocumentFeature : Feature
    {
        /// <summary>
        /// The options argument is not used here; the base receives no properties, so every
        /// derived feature starts with only its own items.
        /// </summary>
        private DocumentFeature(string name, params Option[] options) : base(name, new Property[0]) { }

        public sealed class DocumentDuplex : DocumentFeature
        {
            public static readonly DocumentDuplex OneSided = new DocumentDuplex(new Option(StringTable.Lookup(-823224131)));
            /// <summary>
            /// Items end up as PickOne, the Automatic and Manual options under one name, then an
            /// option sharing the name lookup used by OneSided.
            /// </summary>
            public static readonly DocumentDuplex TwoSidedShortEdge = new DocumentDuplex(
                new Option(StringTable.Lookup(-823224146), ScoredProperty.DuplexMode.Automatic),
                new Option(StringTable.Lookup(-823224146), ScoredProperty.DuplexMode.Manual),
                new Option(StringTable.Lookup(-823224131)));
            public static readonly DocumentDuplex TwoSidedLongEdge = new DocumentDuplex(
                new Option(StringTable.Lookup(-823223982), ScoredProperty.DuplexMode.Automatic),
                new Option(StringTable.Lookup(-823223982), ScoredProperty.DuplexMode.Manual),
                new Option(StringTable.Lookup(-823224131)));

            private DocumentDuplex(params Option[] options) : base(StringTable.Lookup(-823224166), options)
            {
                if (options.Length > 1)
                {
                    Add(Property.SelectionType.PickOne);
                }

                AddItems(options);
                // Locking comes after AddItems, because once IsLocked is set, Add and AddItems
                // return without adding anything.
                IsLocked = true;
            }
        }

        public sealed class DocumentInputBin : DocumentFeature
        {
            public static readonly DocumentInputBin AutoSelect = CreateLockedBin(new Option(StringTable.Lookup(-823215376)));

            public DocumentInputBin(params Option[] options) : base(StringTable.Lookup(-823223945), options)
            {
                if (options.Length > 1)
                {
                    Add(Property.SelectionType.PickOne);
                }

                AddItems(options);
            }

            internal static DocumentInputBin CreateLockedBin(Option option)
            {
                return new DocumentInputBin(option) {IsLocked = true};
            }
        }
    }
}
