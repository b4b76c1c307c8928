/*
 * Maps values of four enum types to fixed display strings through static dictionaries. The static
 * constructor fills these dictionaries once, before any member is used. Each GetLabel overload
 * picks the dictionary for its argument type and defers to a shared lookup. That lookup throws
 * ArgumentException for any value that was not registered, so only the listed members have labels.
 */
using System;
using System.Collections.Generic;

internal sealed class EnumLabels
{
    // Methods.
    private static void FillErrorBarTypes()
    {
        errorBarTypes.Add(LevelKind.None, "None");
        errorBarTypes.Add(LevelKind.FixedValue, "FixedValue");
        errorBarTypes.Add(LevelKind.Percentage, "Percentage");
        errorBarTypes.Add(LevelKind.StandardError, "StandardError");
    }

    internal static string GetLabel(Length seriesChartType)
    {
        return Lookup(chartTypes, seriesChartType);
    }

    internal static string GetLabel(AlignmentKind markerStyle)
    {
        return Lookup(markerStyles, markerStyle);
    }

    internal static string GetLabel(FontFamilyClass dataLabelPosition)
    {
        return Lookup(dataLabelPositions, dataLabelPosition);
    }

    internal static string GetLabel(LevelKind errorBarType)
    {
        return Lookup(errorBarTypes, errorBarType);
    }

    private static void FillChartTypes()
    {
        chartTypes.Add(Length.Bar, "Bar");
        chartTypes.Add(Length.Column, "Column");
        chartTypes.Add(Length.Line, "Line");
        chartTypes.Add(Length.Pie, "Pie");
        // Scatter is labeled "Point" rather than by its own name.
        chartTypes.Add(Length.Scatter, "Point");
    }

    /// <summary>
    /// ContainsKey is checked first, so a missing key raises a plain ArgumentException instead of
    /// the indexer's KeyNotFoundException.
    /// </summary>
    private static TValue Lookup<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
    {
        if (!dictionary.ContainsKey(key))
        {
            throw new ArgumentException();
        }
        return dictionary[key];
    }

    private static void FillMarkerStyles()
    {
        markerStyles.Add(AlignmentKind.Square, "Square");
        markerStyles.Add(AlignmentKind.Circle, "Circle");
        markerStyles.Add(AlignmentKind.Cross, "Cross");
        markerStyles.Add(AlignmentKind.Star5, "Star5");
        markerStyles.Add(AlignmentKind.Diamond, "Diamond");
    }

    private static void FillLabelPositions()
    {
        dataLabelPositions.Add(FontFamilyClass.Left, "Left");
        dataLabelPositions.Add(FontFamilyClass.Right, "Right");
        dataLabelPositions.Add(FontFamilyClass.Top, "Top");
        dataLabelPositions.Add(FontFamilyClass.Bottom, "Bottom");
        // Two positions get labels that differ from their names: Inside becomes "Center" and
        // Inside_End becomes "Outside".
        dataLabelPositions.Add(FontFamilyClass.Inside, "Center");
        dataLabelPositions.Add(FontFamilyClass.Inside_End, "Outside");
    }

    // Constructors.
    private EnumLabels()
    {
    }

    /// <summary>
    /// Static field initializers run before this body, so every dictionary exists before a fill
    /// method adds to it. Dictionary.Add throws on a duplicate key, so listing a value twice would
    /// make the type fail to initialize.
    /// </summary>
    static EnumLabels()
    {
        FillChartTypes();
        FillMarkerStyles();
        FillLabelPositions();
        FillErrorBarTypes();
    }

    // Fields.
    private static Dictionary<LevelKind, string> errorBarTypes = new Dictionary<LevelKind, string>();
    /// <summary>
    /// Keys not added by FillChartTypes, such as any other Length member, make GetLabel throw.
    /// </summary>
    private static Dictionary<Length, string> chartTypes = new Dictionary<Length, string>();
    private static Dictionary<AlignmentKind, string> markerStyles = new Dictionary<AlignmentKind, string>();
    private static Dictionary<FontFamilyClass, string> dataLabelPositions = new Dictionary<FontFamilyClass, string>();
}
