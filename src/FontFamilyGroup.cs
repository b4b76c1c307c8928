/*
 * Holds the font metrics of one family keyed by style, with at most one entry per style
 * combination, and finds the closest match for a requested style.
 */
using System.Collections.Generic;
using System.Drawing;

sealed class FontFamilyGroup
{
    private readonly string familyName;

    private readonly Dictionary<FontStyle, FontMetrics2> styles;

    internal FontFamilyGroup(string familyName)
    {
        this.familyName = familyName;
        styles = new Dictionary<FontStyle, FontMetrics2>();
    }

    internal string GetFamilyName()
    {
        return familyName;
    }

    internal int StyleCount()
    {
        return styles.Count;
    }

    internal void AddStyle(FontMetrics2 metrics)
    {
        // A later metrics object with the same style replaces the earlier one.
        styles[metrics.GetStyle()] = metrics;
    }

    internal FontMetrics2 FindStyle(FontStyle style, bool exactOnly)
    {
        if (styles.Count == 0)
        {
            return null;
        }

        if (styles.ContainsKey(style))
        {
            return styles[style];
        }

        if (exactOnly)
        {
            return null;
        }

        // Each fallback clears one flag from the requested style, not from the previous candidate;
        // e.g. Bold|Italic with only Bold and Italic stored misses twice, then clearing Italic
        // finds Bold.
        var candidate = style & ~FontStyle.Underline;

        if (styles.ContainsKey(candidate))
        {
            return styles[candidate];
        }

        candidate = style & ~FontStyle.Strikeout;

        if (styles.ContainsKey(candidate))
        {
            return styles[candidate];
        }

        candidate = style & ~FontStyle.Italic;

        if (styles.ContainsKey(candidate))
        {
            return styles[candidate];
        }

        candidate = style & ~FontStyle.Bold;

        if (styles.ContainsKey(candidate))
        {
            return styles[candidate];
        }

        candidate = FontStyle.Regular;

        if (styles.ContainsKey(candidate))
        {
            return styles[candidate];
        }

        // Last resort: any stored entry, in dictionary enumeration order.
        foreach (var metrics in styles.Values)
        {
            return metrics;
        }

        return null;
    }
}
