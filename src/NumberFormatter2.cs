using System;
using System.Globalization;
using System.Xml;

/// <summary>
/// Culture-independent number and date text for markup and content streams.
/// </summary>
internal static class NumberFormatter2
{
    /// <summary>
    /// Shortest text that reads back as the same float.
    /// </summary>
    public static string FormatFloat(float value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Shortest text that reads back as the same double.
    /// </summary>
    public static string FormatDouble(double value)
    {
        return value.ToString("R", CultureInfo.InvariantCulture);
    }

    public static string FormatNumber(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Decimal text of an integer.
    /// </summary>
    public static string nwy(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Upper-case hexadecimal text of an integer, at least four digits (a 16-bit code).
    /// </summary>
    public static string FormatHex(int value)
    {
        return value.ToString("X4", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// W3C date-time text of the moment in UTC.
    /// </summary>
    public static string FormatDateTime(DateTime value)
    {
        return XmlConvert.ToString(value, XmlDateTimeSerializationMode.Utc);
    }

    public static double Parse(string text)
    {
        return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads hexadecimal digits; eight digits fill all 32 bits, so 'FF000000' gives a negative value.
    /// </summary>
    public static int ParseHex(string text)
    {
        return int.Parse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
    }
}
