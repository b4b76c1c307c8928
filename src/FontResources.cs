using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// GDI+ fonts made for one measuring or drawing step, disposed together with this object.
/// </summary>
internal sealed partial class FontResources : IDisposable
{
    private readonly List<Font> fonts = new List<Font>();

    public FontResources()
    {
    }

    public void Add(Font font)
    {
        fonts.Add(font);
    }

    public void Dispose()
    {
        foreach (Font font in fonts)
        {
            font.Dispose();
        }
        fonts.Clear();
    }
}
