/// <summary>
/// One cmap subtable: maps character codes of its format to glyph ids.
/// </summary>
internal abstract class CmapSubtable : GlyphRecord
{
    private readonly int format;

    private readonly FontLoadOptions id;

    protected CmapSubtable(ByteSource data, int format, FontLoadOptions id) : base(data)
    {
        this.format = format;
        this.id = id;
    }

    /// <summary>
    /// The glyph id for the character code, or FontConstants.MissingGlyph when the subtable does
    /// not map it.
    /// </summary>
    public abstract int GetGlyph(int character);

    /// <summary>
    /// The subtable's language field.
    /// </summary>
    public abstract int GetLanguage();

    /// <summary>
    /// Steps through the character codes the subtable maps.
    /// </summary>
    public abstract EnumeratorBase<int> CreateEnumerator();

    /// <summary>
    /// Builds a subtable of one format from its bytes, under the platform and encoding it is
    /// listed for.
    /// </summary>
    internal abstract class CmapSubtableBase : HandleOwnerBase
    {
        private readonly CmapFormat format;

        private readonly FontLoadOptions id;

        protected CmapSubtableBase(BigEndianWriter data, CmapFormat format, FontLoadOptions id) : base(data)
        {
            this.format = format;
            this.id = id;
        }

        protected CmapSubtableBase(ByteSource data, CmapFormat format, FontLoadOptions id) : base(data)
        {
            this.format = format;
            this.id = id;
        }

        /// <summary>
        /// The platform and encoding the subtable is listed for.
        /// </summary>
        protected FontLoadOptions GetId()
        {
            return id;
        }

        /// <summary>
        /// Makes the subtable from the builder's bytes.
        /// </summary>
        public CmapSubtable Build()
        {
            return CreateSubtable(GetSource());
        }

        /// <summary>
        /// Makes the subtable of this builder's format over the given bytes.
        /// </summary>
        protected abstract CmapSubtable CreateSubtable(ByteSource data);
    }
}
