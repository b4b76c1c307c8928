/*
 * Holds the gradient stops and the settings that linear and radial gradients share, and reads and
 * copies them for the subclasses. ParseXml reads the interpolation mode, spread method, mapping
 * mode and transform from attributes. It then collects each stop from a property element whose
 * name is the brush's own element name followed by a fixed suffix. CopyGradientTo is the common
 * half of a subclass's CreateCopy: the subclass builds a copy with no stops, and this method fills
 * in the stops and settings.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of the brushes that blend colours between gradient stops.
    /// </summary>
    public abstract class XpsGradientBrush : XpsBrush, ITransformable
    {
        private List<XpsGradientStop> gradientStops;
        private string mappingMode = StringTable.Lookup(-823304213);

        internal XpsGradientBrush(DocumentContext2 context, List<XpsGradientStop> gradientStops) : base(context)
        {
            // A list passed in is kept, not copied, so the caller and the brush share it. Null
            // gives an empty list, which subclass copies rely on before CopyGradientTo adds stops.
            this.gradientStops = gradientStops ?? new List<XpsGradientStop>();
        }

        public List<XpsGradientStop> GradientStops
        {
            get { return gradientStops; }
        }

        public XpsColorInterpolationMode ColorInterpolationMode { get; set; }

        public XpsSpreadMethod SpreadMethod { get; set; }

        public XpsMatrix Transform { get; set; }

        /// <summary>
        /// Units of the brush's points; the format allows absolute units only.
        /// </summary>
        internal string GetMappingMode()
        {
            return mappingMode;
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            string text = element.GetAttribute(StringTable.Lookup(-823225116));
            if (text.Length > 0)
                ColorInterpolationMode = (XpsColorInterpolationMode)Enum.Parse(typeof(XpsColorInterpolationMode), text);
            text = element.GetAttribute(StringTable.Lookup(-823305175));
            if (text.Length > 0)
                SpreadMethod = (XpsSpreadMethod)Enum.Parse(typeof(XpsSpreadMethod), text);
            text = element.GetAttribute(StringTable.Lookup(-823305185));
            // The mapping mode keeps its default when the attribute is absent or empty.
            if (text.Length > 0)
                mappingMode = text;
            if (element.HasAttribute(StringTable.Lookup(-823304316)))
                Transform = new XpsMatrix(element.GetAttributeNode(StringTable.Lookup(-823304316)), Context);
            foreach (XmlNode node in element.ChildNodes)
            {
                if (!(node is XmlElement))
                    continue;
                if (node.LocalName == element.LocalName + StringTable.Lookup(-823225095))
                {
                    foreach (XmlNode stop in node.ChildNodes)
                    {
                        // Stops are appended to the list the brush already holds, so parsing into
                        // a brush that has stops adds to them. Nodes of other names are skipped.
                        if (stop is XmlElement && stop.LocalName == StringTable.Lookup(-823305079))
                            gradientStops.Add(new XpsGradientStop((XmlElement)stop, Context));
                    }
                }
            }
        }

        internal void CopyGradientTo(XpsGradientBrush copy, DocumentContext2 package)
        {
            CopyBrushTo(copy);
            // Each stop is copied into the target context. The index passed is the copy's current
            // stop count, so the first stop gets 0 and the second 1.
            foreach (XpsGradientStop stop in gradientStops)
                copy.gradientStops.Add((XpsGradientStop)stop.CreateCopy(true, package, copy, copy.gradientStops.Count));
            copy.ColorInterpolationMode = ColorInterpolationMode;
            copy.SpreadMethod = SpreadMethod;
            copy.mappingMode = mappingMode;
            copy.Transform = CopyOf(Transform, package);
        }
    }
}
