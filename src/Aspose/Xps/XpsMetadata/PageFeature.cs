namespace Aspose.Xps.XpsMetadata
{
    public abstract class PageFeature : Feature
    {
        /// <summary>
        /// The options are ignored and the base is given no properties, so each page feature
        /// starts with no items.
        /// </summary>
        private PageFeature(string name, params Option[] options) : base(name, new Property[0]) { }

        public sealed class PageInputBin : PageFeature
        {
            public static readonly PageInputBin AutoSelect = CreateLockedPageBin(new Option(StringTable.Lookup(-823215376)));

            /// <summary>
            /// The constructor is public and the feature stays unlocked, unlike the shared
            /// AutoSelect instance.
            /// </summary>
            public PageInputBin(params Option[] options) : base(StringTable.Lookup(-823215413), options)
            {
                if (options.Length > 1)
                {
                    Add(Property.SelectionType.PickOne);
                }

                AddItems(options);
            }

            internal static PageInputBin CreateLockedPageBin(Option option)
            {
                return new PageInputBin(option) {IsLocked = true};
            }
        }
    }
}
