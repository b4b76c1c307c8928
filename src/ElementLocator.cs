/*
 * Picks one font file from a loader's list by name, by zero-based position, or both. SetName and
 * SetIndex, which the matching constructors call, each switch on their own test, and Convert
 * returns the first file that passes any enabled test.
 */
using System;

internal sealed class ElementLocator : IConverter
{
    private string name;
    private bool matchName = false;
    private int index;
    private bool matchIndex = false;

    public ElementLocator()
    {
    }

    public ElementLocator(string name)
        : this()
    {
        SetName(name);
    }

    public ElementLocator(int index)
        : this()
    {
        SetIndex(index);
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string name)
    {
        this.name = name;
        matchName = true;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int index)
    {
        this.index = index;
        matchIndex = true;
    }

    public FontFile4 Convert(FontLoader loader)
    {
        // For each file the name test runs before the index test; with no test enabled, or no
        // match, the result is null.
        int position = 0;
        foreach (FontFile4 font in loader.LoadFontFiles())
        {
            if (matchName && font.GetNameObject() == name)
                return font;
            if (matchIndex && position == index)
                return font;
            position++;
        }
        return null;
    }
}
