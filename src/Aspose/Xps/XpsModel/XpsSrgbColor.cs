using System.Drawing;
using System.Globalization;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A colour in the sRGB space with 8-bit alpha, red, green and blue.
    /// </summary>
    public sealed class XpsSrgbColor : XpsColor
    {
        private readonly Color color;

        internal XpsSrgbColor(Color color)
        {
            this.color = color;
        }

        /// <summary>
        /// Components outside 0-255 throw ArgumentException, as Color.FromArgb does.
        /// </summary>
        internal XpsSrgbColor(int a, int r, int g, int b) : this(Color.FromArgb(a, r, g, b))
        {
        }

        public Color Color
        {
            get { return color; }
        }

        internal override string ToColorString()
        {
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }
    }
}
