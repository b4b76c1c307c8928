/*
 * Parses one font-file section header from a BinaryInput. ReadBody seeks to the section's offset,
 * reads a version and a run of 16-bit keys, builds a sub-record for each nonzero key, then runs
 * the base parsing and sets Loaded. The getters return the parsed values; a block stays null when
 * its key is zero or parsing stopped before reaching it.
 */
using System;

internal sealed partial class SectionHeader : GlyphTableBase, IActivatable
{
    #region Field

    /// <summary>
    /// Format version read first by ReadBody; it decides whether a metadata key follows the fixed
    /// keys.
    /// </summary>
    private float version;

    /// <summary>True if parsing is done.</summary>
    protected bool Loaded;

    /// <summary>
    /// Built from the first key; null when that key is zero.
    /// </summary>
    private DataBlock2 dataBlock;

    /// <summary>
    /// Built from the fourth key; null when that key is zero.
    /// </summary>
    private DataBlock2 indexBlock;

    /// <summary>
    /// Built only when the version equals 1.2 and the fifth key is nonzero.
    /// </summary>
    private MetaBlock metaBlock;

    /// <summary>
    /// Built from the second key; null when that key is zero.
    /// </summary>
    private TableBlock tableBlock;

    #endregion Field

    #region  Class constructors

    internal SectionHeader(FontFileInfo parent, FontFile2 fontFile) :
        base(parent, fontFile)
    {
    }

    internal SectionHeader(FontFace parent, uint elementIndex, uint width, uint height) :
        base(parent, elementIndex, width, height)
    {
    }

    #endregion  Class constructors

    #region Property as Accessor

    public float GetFormatVersion()
    {
        return version;
    }

    public DataBlock2 GetDataBlock()
    {
        return dataBlock;
    }

    public DataBlock2 GetIndexBlock()
    {
        return indexBlock;
    }

    public MetaBlock GetMetaBlock()
    {
        return metaBlock;
    }

    /// <summary>Gets whether parsing is done.</summary>
    public bool IsActive()
    {
        return Loaded;
    }

    #endregion Property as Accessor

    #region Methods

    /// <summary>
    /// Accepts 0 through 4 inclusive, so 3 becomes SectionKind 3, while -1 or 5 throws
    /// ArgumentException with the value formatted into a looked-up message.
    /// </summary>
    public static SectionKind ParseKind(int value)
    {
        if (value < 0 || value > 4)
            throw new ArgumentException(String.Format(
                                                      StringTable.Lookup(-823277964),
                                                      value));
        return (SectionKind)value;
    }

    internal override void ReadBody(BinaryInput factory)
    {
        // Any of the three caught exceptions ends parsing with Loaded still false, so IsActive
        // reports false; fields assigned before the failure keep their values.
        try
        {
            // Move to start of the section and read the version number
            factory.SetPosition((long)GetOffset());
            version = factory.GetRuleVersionNumber();

            // Read the keys of the referenced records
            ushort keyPath = factory.GetFixedRuleUInt16();
            ushort keyClip = factory.GetFixedRuleUInt16();
            // The third key is read only to advance past it; its value is discarded.
            factory.GetFixedRuleUInt16();
            ushort keyData = factory.GetFixedRuleUInt16();
            ushort keyMeta = 0;
            // Exact float comparison: for any other version keyMeta stays 0, so no metadata block
            // is read.
            if (version == 1.2f)
            {
                keyMeta = factory.GetFixedRuleUInt16();
            }
            factory.SkipAtt();
            // Each block is read only after all keys are read, and is built from the section
            // offset plus its key.
            if (keyPath != 0)
                dataBlock = BinaryRecord.
                                        ReadRecord(new DataBlock2(
                                                     GetOffset(), keyPath)
                                                    , factory);

            if (keyData != 0)
            {
                indexBlock = BinaryRecord.
                                                   ReadRecord(new DataBlock2(
                                                                 GetOffset(), keyData)
                                                                , factory);
            }

            if (keyMeta != 0)
            {
                metaBlock = BinaryRecord.
                                                   ReadRecord(new MetaBlock(
                                                                 GetOffset(), keyMeta)
                                                                , factory);
            }

            if (keyClip != 0)
            {
                tableBlock = BinaryRecord.
                                                 ReadRecord(new TableBlock(
                                                              GetOffset(), keyClip)
                                                             , factory);
            }

            // Loaded is set only after the base parsing also succeeds.
            base.ReadBody(factory);
            Loaded = true;
        }
        catch (InvalidContentException)
        {
        }
        catch (CorruptDataException)
        {
        }
        catch (InvalidTableException)
        {
        }
    }

    #endregion Methods
}
