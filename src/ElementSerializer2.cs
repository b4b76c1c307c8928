/*
 * Writes and reads ResourceEntry4 nodes as named properties, fetching each property name from
 * StringTable by a numeric key. WriteBody writes the enabled flag, index, color, visibility and
 * scale, and WriteTrailer writes size, name, text and font. ReadBody reads all nine back under the
 * same keys, so a key changed on the writing side must change on the reading side as well.
 * CreateNode supplies the empty entry that ReadBody fills in.
 */
using System.Drawing;

internal sealed class ElementSerializer2 : NodeSerializer
{
    public ElementSerializer2()
    {
    }

    protected override string ElementName()
    {
        return StringTable.Lookup(-823214994);
    }

    /// <summary>
    /// Accepts only ResourceEntry4, because the other methods cast with as, which gives null for
    /// any other node type.
    /// </summary>
    public override bool CanHandle(ContentNode node)
    {
        return node is ResourceEntry4;
    }

    protected override void WriteBody(PositionedShape shape, CodecWriter writer)
    {
        ResourceEntry4 entry = shape as ResourceEntry4;
        writer.Output().Write(StringTable.Lookup(-823215074), entry.IsEnabled());
        writer.Output().Write(StringTable.Lookup(-823215095), entry.GetIndex());
        writer.Output().Write(StringTable.Lookup(-823215047), entry.GetColor());
        writer.Output().Write(StringTable.Lookup(-823215063), entry.IsVisible());
        writer.Output().Write(StringTable.Lookup(-823214885), entry.GetScale());
    }

    protected override void WriteTrailer(PositionedShape shape, CodecWriter writer)
    {
        ResourceEntry4 entry = shape as ResourceEntry4;
        writer.Output().Write(StringTable.Lookup(-823216080), entry.GetSize());
        writer.Output().Write(StringTable.Lookup(-823215884), entry.GetName());
        writer.Output().Write(StringTable.Lookup(-823214902), entry.GetText());
        writer.Output().Write(StringTable.Lookup(-823216091), entry.GetFont());
    }

    /// <summary>
    /// Each value is applied only when the reader finds its property, so a missing property leaves
    /// the new entry's default rather than failing.
    /// </summary>
    protected override void ReadBody(PositionedShape shape, ContentReader reader)
    {
        ResourceEntry4 entry = shape as ResourceEntry4;

        bool enabled;
        if (reader.TryGetBool(StringTable.Lookup(-823215074), out enabled))
            entry.SetEnabled(enabled);

        int index;
        if (reader.TryGetInt(StringTable.Lookup(-823215095), out index))
            entry.SetIndex(index);

        Color2 color;
        // The color is read through TryGetHandle rather than a color-specific reader, matching how
        // it is written.
        if (reader.TryGetHandle(StringTable.Lookup(-823215047), out color))
            entry.SetColor(color);

        bool visible;
        if (reader.TryGetBool(StringTable.Lookup(-823215063), out visible))
            entry.IsVisible(visible);

        float scale;
        if (reader.TryGetFloat(StringTable.Lookup(-823214885), out scale))
            entry.SetScale(scale);

        SizeF extent;
        if (reader.TryGetSizeF(StringTable.Lookup(-823216080), out extent))
            entry.SetSize(extent);

        string name;
        if (reader.TryGetNameString(StringTable.Lookup(-823215884), out name))
            entry.SetName(name);

        // Name and text both go through TryGetNameString and differ only by key.
        string text;
        if (reader.TryGetNameString(StringTable.Lookup(-823214902), out text))
            entry.Text(text);

        FontInfo font;
        if (reader.TryGetFont(StringTable.Lookup(-823216091), out font))
            entry.SetFont(font);
    }

    protected override PositionedShape CreateNode()
    {
        return new ResourceEntry4();
    }
}
