using System;
using System.ComponentModel;
using System.Globalization;

/// <summary>
/// Converts an enumeration to and from its text form in the scene markup. A subclass gives the
/// two directions for its own enumeration.
/// </summary>
internal abstract class EnumConverterBase : TypeConverter
{
    /// <summary>
    /// The value a text stands for; a text the enumeration has no value for throws.
    /// </summary>
    protected abstract Enum Parse(string value);

    /// <summary>
    /// The text of a value; a value with no text throws.
    /// </summary>
    protected abstract string Format(Enum value);

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        string text = value as string;
        if (text != null)
        {
            return Parse(text);
        }
        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string) && value is Enum)
        {
            return Format((Enum)value);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
