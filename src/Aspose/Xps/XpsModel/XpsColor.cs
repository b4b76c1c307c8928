using System;
using System.Globalization;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A colour of the document: sRGB, scRGB or given by components in an ICC profile's space.
    /// </summary>
    public abstract class XpsColor
    {
        internal XpsColor()
        {
        }

        /// <summary>
        /// The colour as the XPS colour syntax writes it.
        /// </summary>
        internal abstract string ToColorString();

        /// <summary>
        /// Reads a colour in the XPS colour syntax: #RRGGBB or #AARRGGBB for sRGB, sc#r,g,b or
        /// sc#a,r,g,b for scRGB, and ContextColor with a profile URI and its components.
        /// </summary>
        internal static XpsColor Parse(string text, DocumentContext2 context)
        {
            text = text.Trim();
            if (text.StartsWith("sc#", StringComparison.Ordinal))
            {
                float[] values = ParseNumbers(text.Substring(3));
                if (values.Length == 3)
                    return new XpsScRgbColor(1f, values[0], values[1], values[2]);
                if (values.Length == 4)
                    return new XpsScRgbColor(values[0], values[1], values[2], values[3]);
                throw new ArgumentException(text);
            }
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                uint argb = uint.Parse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (text.Length == 7)
                    argb |= 0xFF000000u;
                else if (text.Length != 9)
                    throw new ArgumentException(text);
                return new XpsSrgbColor((int)(argb >> 24), (int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF));
            }
            if (text.StartsWith("ContextColor ", StringComparison.Ordinal))
            {
                string rest = text.Substring("ContextColor ".Length).Trim();
                int space = rest.IndexOf(' ');
                if (space < 0)
                    throw new ArgumentException(text);
                XpsIccProfile profile = XpsIccProfile.CreateFromPath(context, rest.Substring(0, space));
                return new XpsIccBasedColor(profile, ParseNumbers(rest.Substring(space + 1)));
            }
            throw new ArgumentException(text);
        }

        internal static float[] ParseNumbers(string text)
        {
            string[] parts = text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float[] values = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
            return values;
        }

        internal static string FormatNumber(float value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
