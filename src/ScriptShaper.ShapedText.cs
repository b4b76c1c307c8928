using System.Collections.Generic;

internal sealed partial class ScriptShaper
{
    internal sealed partial class ShapedText
    {
        /// <summary>
        /// Text kept as it is: every character keeps its own index and carries no feature flags.
        /// </summary>
        internal static ScriptShaper.ShapedText FromText(string a)
        {
            List<uint> flags = new List<uint>(a.Length);
            List<int> indices = new List<int>(a.Length);
            for (int k = 0; k < a.Length; k++)
            {
                flags.Add(0u);
                indices.Add(k);
            }

            return new ScriptShaper.ShapedText(a, flags, indices);
        }

        public string Text()
        {
            return this.text;
        }

        /// <summary>
        /// The feature flags of each output character, one entry per character of Text.
        /// </summary>
        public List<uint> Clusters()
        {
            return this.flags;
        }
    }
}
