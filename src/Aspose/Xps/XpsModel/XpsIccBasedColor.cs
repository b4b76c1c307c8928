using System.Text;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A colour given by components in the space of an ICC profile; the first component is alpha.
    /// </summary>
    public sealed class XpsIccBasedColor : XpsColor
    {
        private readonly XpsIccProfile profile;
        private readonly float[] components;

        internal XpsIccBasedColor(XpsIccProfile profile, float[] components)
        {
            this.profile = profile;
            this.components = (float[])components.Clone();
        }

        public XpsIccProfile IccProfile
        {
            get { return profile; }
        }

        public float[] GetComponents()
        {
            return (float[])components.Clone();
        }

        /// <summary>
        /// Path of the profile part, which the saver writes beside the page.
        /// </summary>
        internal string GetProfilePath()
        {
            return profile.GetPath();
        }

        internal override string ToColorString()
        {
            StringBuilder text = new StringBuilder("ContextColor ");
            text.Append(profile.GetPath()).Append(' ');
            for (int i = 0; i < components.Length; i++)
            {
                if (i > 0)
                    text.Append(',');
                text.Append(FormatNumber(components[i]));
            }
            return text.ToString();
        }
    }
}
