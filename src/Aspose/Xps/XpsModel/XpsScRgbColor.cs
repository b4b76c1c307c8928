namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A colour in the scRGB space, with float components where 0 to 1 is the sRGB range.
    /// </summary>
    public sealed class XpsScRgbColor : XpsColor
    {
        private readonly float a;
        private readonly float r;
        private readonly float g;
        private readonly float b;

        internal XpsScRgbColor(float a, float r, float g, float b)
        {
            this.a = a;
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public float A { get { return a; } }
        public float R { get { return r; } }
        public float G { get { return g; } }
        public float B { get { return b; } }

        internal override string ToColorString()
        {
            return "sc#" + FormatNumber(a) + "," + FormatNumber(r) + "," + FormatNumber(g) + "," + FormatNumber(b);
        }
    }
}
