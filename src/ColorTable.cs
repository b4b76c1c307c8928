using System.Collections.Generic;

/// <summary>
/// The numbered statements of a font program table, in the order they were read: the code
/// assignments and loops of an encoding, or the subroutines.
/// </summary>
internal sealed class ColorTable
{
    private readonly List<ColorEntry> entries = new List<ColorEntry>();

    public List<ColorEntry> GetEntries()
    {
        return entries;
    }
}
