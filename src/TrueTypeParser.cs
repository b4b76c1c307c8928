using System.IO;
using System.Text;

/// <summary>
/// Reads the naming facts of an sfnt font (its family and full names in every language the font
/// gives) from the font's table directory and name table, without loading the glyph tables.
/// </summary>
internal class TrueTypeParser
{
    // Table tag of the naming table, four ASCII bytes read as one big-endian number.
    private const uint NameTableTag = 0x6E616D65;

    private const ushort FamilyNameId = 1;
    private const ushort FullNameId = 4;

    private const ushort MacintoshPlatform = 1;
    private const ushort WindowsPlatform = 3;

    public TrueTypeParser()
    {
    }

    /// <summary>
    /// The kind given to the fonts this parser reads.
    /// </summary>
    protected virtual FontKind Kind()
    {
        return FontKind.TTF;
    }

    /// <summary>
    /// Returns null when the font has no name table.
    /// </summary>
    public FontFile4 Parse(FontData source)
    {
        return hbu(source);
    }

    public FontFile4 hbu(FontData source)
    {
        using (Stream stream = source.OpenStream())
        {
            return Read(stream, 0L, source);
        }
    }

    /// <summary>
    /// Reads the font whose table directory starts at offset; a collection passes the offset of each
    /// member font.
    /// </summary>
    internal FontFile4 Read(Stream stream, long offset, FontData source)
    {
        FontReader reader = new FontReader(stream);
        stream.Position = offset;
        reader.ReadUInt32(); // sfnt version
        ushort tableCount = reader.ReadUInt16();
        reader.ReadUInt16(); // search range
        reader.ReadUInt16(); // entry selector
        reader.ReadUInt16(); // range shift
        for (int i = 0; i < tableCount; i++)
        {
            uint tag = reader.ReadUInt32();
            reader.ReadUInt32(); // checksum
            uint tableOffset = reader.ReadUInt32();
            reader.ReadUInt32(); // length
            if (tag == NameTableTag)
            {
                return ReadNames(reader, tableOffset, source);
            }
        }
        return null;
    }

    private FontFile4 ReadNames(FontReader reader, uint tableOffset, FontData source)
    {
        Stream stream = reader.GetStream();
        stream.Position = tableOffset;
        reader.ReadUInt16(); // format
        ushort count = reader.ReadUInt16();
        ushort stringOffset = reader.ReadUInt16();
        CultureRegistry familyNames = new CultureRegistry();
        CultureRegistry fullNames = new CultureRegistry();
        for (int i = 0; i < count; i++)
        {
            ushort platformId = reader.ReadUInt16();
            reader.ReadUInt16(); // encoding id
            ushort languageId = reader.ReadUInt16();
            ushort nameId = reader.ReadUInt16();
            ushort length = reader.ReadUInt16();
            ushort offset = reader.ReadUInt16();
            if (nameId != FamilyNameId && nameId != FullNameId)
            {
                continue;
            }
            LocaleId locale;
            Encoding encoding;
            if (platformId == WindowsPlatform)
            {
                // Windows names carry their LCID and are stored as UTF-16, high byte first.
                locale = (LocaleId)languageId;
                encoding = Encoding.BigEndianUnicode;
            }
            else if (platformId == MacintoshPlatform && languageId == 0)
            {
                // Macintosh language 0 is English; its names are one byte per character.
                locale = LocaleId.EnglishUnitedStates;
                encoding = null;
            }
            else
            {
                continue;
            }
            long next = stream.Position;
            stream.Position = tableOffset + stringOffset + offset;
            byte[] bytes = reader.ReadBytes(length);
            stream.Position = next;
            string name = encoding != null ? encoding.GetString(bytes) : new string(Latin1(bytes));
            if (nameId == FamilyNameId)
            {
                familyNames.AddLocale(name, locale);
            }
            else
            {
                fullNames.AddLocale(name, locale);
            }
        }
        return new FontFile4(familyNames, fullNames, Kind(), new FileEntry(source));
    }

    private static char[] Latin1(byte[] bytes)
    {
        char[] chars = new char[bytes.Length];
        for (int i = 0; i < bytes.Length; i++)
        {
            chars[i] = (char)bytes[i];
        }
        return chars;
    }
}
