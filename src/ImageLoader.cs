using System.Collections.Generic;

/// <summary>
/// Collects the fonts and images a written document refers to, names each one once, and leaves
/// their output to a subclass (files in a folder, or parts of a package). Names are the base name
/// given at construction, a running number of their kind and an extension.
/// </summary>
internal abstract class ImageLoader
{
    private readonly string baseName;
    private readonly Dictionary<string, CharacterCodeEncoder> fonts = new Dictionary<string, CharacterCodeEncoder>();
    private readonly Dictionary<FontMetrics2, string> fontNames = new Dictionary<FontMetrics2, string>();
    private readonly Dictionary<string, ResourceEntry3> images = new Dictionary<string, ResourceEntry3>();

    protected ImageLoader(string baseName)
    {
        this.baseName = baseName;
    }

    /// <summary>
    /// The fonts by name, each with the encoder that records the glyphs used from it.
    /// </summary>
    internal Dictionary<string, CharacterCodeEncoder> rri()
    {
        return fonts;
    }

    /// <summary>
    /// The images by name.
    /// </summary>
    internal Dictionary<string, ResourceEntry3> rrk()
    {
        return images;
    }

    /// <summary>
    /// Registers a font and returns its name; the same font gets the same name every time.
    /// </summary>
    internal virtual string ExportText(FontMetrics2 font)
    {
        string name;
        if (fontNames.TryGetValue(font, out name))
        {
            return name;
        }
        name = baseName + (fonts.Count + 1) + ".ttf";
        fonts.Add(name, new CharacterCodeEncoder(font, false));
        fontNames.Add(font, name);
        return name;
    }

    /// <summary>
    /// Registers image bytes and returns their entry. Bytes equal to those of an image already
    /// registered give that image's entry, so each image is output once. The extension follows the
    /// format sniffed from the bytes.
    /// </summary>
    internal virtual ResourceEntry3 ExportBinary(byte[] data, ImageData image)
    {
        foreach (ResourceEntry3 entry in images.Values)
        {
            if (ArrayHelper.SequenceEquals(entry.GetData(), data))
            {
                return entry;
            }
        }
        string name = baseName + (images.Count + 1) + "." + ImageInspector.GetFormatName(ImageInspector.DetectFormat(data));
        ResourceEntry3 created = new ResourceEntry3(name, ImageInspector.GetImageInfo(data), data);
        images.Add(name, created);
        return created;
    }

    /// <summary>
    /// Outputs every collected font and image.
    /// </summary>
    internal abstract void ExportAll();
}
