/*
 * Exports a document's fonts and binary resources into parts of the host package, one section part
 * at a time. StartSection adds a section part and makes it current. Each later text or binary
 * export is named by the base loader and linked from that section as a relationship. ExportAll
 * then adds the collected fonts and images as parts.
 */
using System;
using System.Collections.Generic;

internal sealed class SectionExporter : ImageLoader
{
    private readonly PackageSource host;
    private TicketOptions currentSection;
    private AppearanceOptions options;

    internal SectionExporter(PackageSource host) : base(StringTable.Lookup(-823310623))
    {
        this.host = host;
    }

    internal override string ExportText(FontMetrics2 font)
    {
        // StartSection must have run first, since the name is added as a relationship of the
        // current section.
        string name = base.ExportText(font);
        currentSection.GetRelationships().Add(StringTable.Lookup(-823305047), name, false);
        return name;
    }

    internal override ResourceEntry3 ExportBinary(byte[] data, ImageData image)
    {
        ResourceEntry3 entry = base.ExportBinary(data, image);
        currentSection.GetRelationships().Add(StringTable.Lookup(-823305047), entry.GetName(), false);
        return entry;
    }

    internal override void ExportAll()
    {
        foreach (KeyValuePair<string, CharacterCodeEncoder> pair in rri())
        {
            // Whether whole fonts are embedded comes from the options, so SetOptions must be
            // called before ExportAll.
            host.GetParts().AddOrReplace(ResourceBuilder.CreateFontPart(pair.Value, pair.Key, options.GetWholeFonts()));
        }
        foreach (ResourceEntry3 entry in rrk().Values)
        {
            TicketOptions part = CreatePart(entry);
            host.GetParts().AddOrReplace(part);
        }
    }

    internal void StartSection(int index)
    {
        // A part of the same name replaces the earlier one. Exports link from this section until
        // the next call.
        TicketOptions section = new TicketOptions(string.Format(StringTable.Lookup(-823304856), index), StringTable.Lookup(-823304955));
        host.GetParts().AddOrReplace(section);
        currentSection = section;
    }

    private static TicketOptions CreatePart(ResourceEntry3 entry)
    {
        // The content type follows the detected format of the bytes, not the entry name. Only PNG,
        // JPEG and TIFF are accepted, and any other format throws.
        ImageFormat2 format = ImageInspector.DetectFormat(entry.GetData());
        TicketOptions part = new TicketOptions(entry.GetName(), GetContentType(format));
        part.GetStream().Write(entry.GetData(), 0, entry.GetData().Length);
        return part;
    }

    private static string GetContentType(ImageFormat2 format)
    {
        switch (format)
        {
            case ImageFormat2.Png:
                return StringTable.Lookup(-823324148);
            case ImageFormat2.Jpeg:
                return StringTable.Lookup(-823324119);
            case ImageFormat2.Tiff:
                return StringTable.Lookup(-823304746);
            default:
                throw new InvalidOperationException(StringTable.Lookup(-823325282));
        }
    }

    internal PackageSource GetHost()
    {
        return host;
    }

    internal TicketOptions GetCurrentSection()
    {
        return currentSection;
    }

    internal AppearanceOptions GetOptions()
    {
        return options;
    }

    internal void SetOptions(AppearanceOptions value)
    {
        options = value;
    }
}
