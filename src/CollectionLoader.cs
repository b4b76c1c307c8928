using System.Collections.Generic;
using System.IO;

/// <summary>
/// Loads every font of a font collection file: a header listing where each member font's table
/// directory starts, followed by the fonts themselves.
/// </summary>
internal sealed class CollectionLoader : FontLoader
{
    private string path;

    public CollectionLoader(string path)
    {
        this.path = path;
    }

    public FontFile4[] LoadFontFiles()
    {
        FontData source = new StringFontSource(path);
        TrueTypeParser parser = new TrueTypeParser();
        List<FontFile4> fonts = new List<FontFile4>();
        using (Stream stream = source.OpenStream())
        {
            FontReader reader = new FontReader(stream);
            reader.ReadUInt32(); // collection tag
            reader.ReadUInt32(); // version
            uint count = reader.ReadUInt32();
            uint[] offsets = new uint[count];
            for (uint i = 0; i < count; i++)
            {
                offsets[i] = reader.ReadUInt32();
            }
            foreach (uint offset in offsets)
            {
                FontFile4 font = parser.Read(stream, offset, source);
                if (font != null)
                {
                    fonts.Add(font);
                }
            }
        }
        return fonts.ToArray();
    }
}
