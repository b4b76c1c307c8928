using System.IO;

/// <summary>
/// Writes a compact font as the font program it was read from, byte for byte.
/// </summary>
internal class CffFontWriter : ContentWriter3
{
    public override void Write()
    {
        FileEntry program = FindProgram(source.GetRasterizer().GetSources());
        if (program == null)
        {
            throw new UnsupportedFontKindException();
        }
        using (Stream input = program.Source().OpenStream())
        {
            input.CopyTo(stream);
        }
    }

    /// <summary>
    /// A compact font is read from a single source.
    /// </summary>
    protected virtual FileEntry FindProgram(FileEntry[] entries)
    {
        return entries.Length == 0 ? null : entries[0];
    }
}
