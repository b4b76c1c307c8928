/*
 * Builds an ICC colour profile byte by byte and writes it as the content of a PDF stream whose
 * parameters declare three colour components. BuildProfile makes each tag's bytes with the small
 * helpers, then lays out the 128-byte header, the tag table and the tag data. Offsets in the table
 * depend on the table's size, so every tag is known before any offset is written.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The ICC profile of the PDF/A output intent: an RGB display profile with the sRGB primaries
/// (adapted to D50) and a 2.2 gamma curve for each channel, built here.
/// </summary>
internal sealed class GlyphTable : ContentStreamBuilder
{
    internal GlyphTable(DocumentContext3 context) : base(context)
    {
        // The profile is built and written once, when the stream object is made.
        byte[] profile = BuildProfile();
        Write(profile, 0, profile.Length);
    }

    internal override void WriteParameters(ContentWriter writer)
    {
        // Three components, matching the RGB colour space named in the profile header.
        writer.WriteIntEntry("/N", 3);
    }

    private static byte[] BuildProfile()
    {
        List<KeyValuePair<string, byte[]>> tags = new List<KeyValuePair<string, byte[]>>();
        tags.Add(new KeyValuePair<string, byte[]>("desc", Description("sRGB")));
        tags.Add(new KeyValuePair<string, byte[]>("wtpt", Xyz(0.9642, 1.0, 0.8249)));
        tags.Add(new KeyValuePair<string, byte[]>("rXYZ", Xyz(0.4361, 0.2225, 0.0139)));
        tags.Add(new KeyValuePair<string, byte[]>("gXYZ", Xyz(0.3851, 0.7169, 0.0971)));
        tags.Add(new KeyValuePair<string, byte[]>("bXYZ", Xyz(0.1431, 0.0606, 0.7141)));
        // The same array backs all three channel tags, but its bytes are appended to the data once
        // per tag.
        byte[] curve = Gamma(2.2);
        tags.Add(new KeyValuePair<string, byte[]>("rTRC", curve));
        tags.Add(new KeyValuePair<string, byte[]>("gTRC", curve));
        tags.Add(new KeyValuePair<string, byte[]>("bTRC", curve));
        tags.Add(new KeyValuePair<string, byte[]>("cprt", Text("No copyright")));

        // The table is a 4-byte count plus 12 bytes per tag. With nine tags that is 4 + 108 = 112,
        // so tag data starts at 128 + 112 = 240.
        int tableSize = 4 + 12 * tags.Count;
        int offset = 128 + tableSize;
        List<byte> data = new List<byte>();
        List<byte> table = new List<byte>();
        Append(table, tags.Count);
        foreach (KeyValuePair<string, byte[]> tag in tags)
        {
            table.AddRange(Encoding.ASCII.GetBytes(tag.Key));
            // The offset counts from the profile's start. The recorded size is the tag's own
            // length, without the padding added below.
            Append(table, offset + data.Count);
            Append(table, tag.Value.Length);
            data.AddRange(tag.Value);
            // Padding makes every following tag start on a 4-byte boundary.
            while (data.Count % 4 != 0)
                data.Add(0);
        }
        int size = 128 + tableSize + data.Count;
        List<byte> header = new List<byte>();
        Append(header, size);
        header.AddRange(new byte[4]);
        header.AddRange(new byte[] { 2, 0x10, 0, 0 });
        header.AddRange(Encoding.ASCII.GetBytes("mntrRGB XYZ "));
        header.AddRange(new byte[12]);
        header.AddRange(Encoding.ASCII.GetBytes("acsp"));
        header.AddRange(new byte[24]);
        // Rendering intent, then the D50 illuminant.
        Append(header, 0);
        // Bytes 8 to 19 of an XYZ block are its three numbers alone, without the type name and the
        // reserved word.
        header.AddRange(new ArraySegment<byte>(Xyz(0.9642, 1.0, 0.8249), 8, 12));
        while (header.Count < 128)
            header.Add(0);
        List<byte> profile = new List<byte>(size);
        profile.AddRange(header);
        profile.AddRange(table);
        profile.AddRange(data);
        return profile.ToArray();
    }

    /// <summary>
    /// Writes a 32-bit integer most significant byte first.
    /// </summary>
    private static void Append(List<byte> list, int value)
    {
        list.Add((byte)(value >> 24));
        list.Add((byte)(value >> 16));
        list.Add((byte)(value >> 8));
        list.Add((byte)value);
    }

    private static byte[] Xyz(double x, double y, double z)
    {
        List<byte> result = new List<byte>();
        result.AddRange(Encoding.ASCII.GetBytes("XYZ "));
        Append(result, 0);
        // Each value is stored in 16.16 fixed point; 0.9642 × 65536 = 63189.8, rounded to 63190.
        Append(result, (int)Math.Round(x * 65536));
        Append(result, (int)Math.Round(y * 65536));
        Append(result, (int)Math.Round(z * 65536));
        return result.ToArray();
    }

    private static byte[] Gamma(double gamma)
    {
        List<byte> result = new List<byte>();
        result.AddRange(Encoding.ASCII.GetBytes("curv"));
        Append(result, 0);
        Append(result, 1);
        // With a count of 1 the curve is a single gamma in 8.8 fixed point: 2.2 × 256 = 563.2,
        // stored as 563.
        int value = (int)Math.Round(gamma * 256);
        result.Add((byte)(value >> 8));
        result.Add((byte)value);
        return result.ToArray();
    }

    private static byte[] Text(string text)
    {
        List<byte> result = new List<byte>();
        result.AddRange(Encoding.ASCII.GetBytes("text"));
        Append(result, 0);
        result.AddRange(Encoding.ASCII.GetBytes(text));
        result.Add(0);
        return result.ToArray();
    }

    private static byte[] Description(string text)
    {
        List<byte> result = new List<byte>();
        result.AddRange(Encoding.ASCII.GetBytes("desc"));
        Append(result, 0);
        // The count includes the terminating zero, so "sRGB" gives 5.
        Append(result, text.Length + 1);
        result.AddRange(Encoding.ASCII.GetBytes(text));
        result.Add(0);
        // Empty Unicode and ScriptCode descriptions.
        Append(result, 0);
        Append(result, 0);
        result.AddRange(new byte[3 + 67]);
        return result.ToArray();
    }
}
