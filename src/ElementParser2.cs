/*
 * Turns one XML node into an XPS model element under the parent a. The element's qualified name is
 * compared against a fixed set of looked-up names, and each match builds one element type with the
 * parent and paints it with this builder. An element that matches none is handed to
 * BuildVisualContent, which picks one child and feeds that child's nodes back through
 * BuildElement.
 */
using Aspose.Xps.XpsModel;

/// <summary>Builds XPS model elements from XML nodes.</summary>
internal sealed class ElementParser2 : XmlElementBuilder
{
    public ElementParser2()
    {
    }
    /// <summary>Reads an element from the specified node.</summary>
    public override void BuildElement(XpsElement a, System.Xml.XmlNode b)
    {
        // Nodes that are not elements, such as text or comments, become null here and are ignored.
        var xmlElement = b as System.Xml.XmlElement;

        if (xmlElement == null)
            return;

        XpsElement xpsElement = null;
        string name = xmlElement.Name;

        // Matching here uses the qualified Name, including any prefix, while BuildVisualContent
        // compares LocalName.
        if (name == StringTable.Lookup(-823221053))
            xpsElement = new XpsCanvas(xmlElement, a);
        else if (name == StringTable.Lookup(-823220990))
            xpsElement = new XpsPath(xmlElement, a);
        else if (name == StringTable.Lookup(-823220781))
            xpsElement = new XpsGlyphs(xmlElement, a);
        else if (name == StringTable.Lookup(-823214277))
            xpsElement = new XpsPathFigure(xmlElement, a);
        else if (name == StringTable.Lookup(-823224532))
            xpsElement = new XpsArcSegment(xmlElement, a);
        else if (name == StringTable.Lookup(-823224351))
            xpsElement = new XpsPolyLineSegment(xmlElement, a);
        else if (name == StringTable.Lookup(-823224433))
            xpsElement = new XpsPolyBezierSegment(xmlElement, a);
        else if (name == StringTable.Lookup(-823224393))
            xpsElement = new XpsPolyQuadraticBezierSegment(xmlElement, a);
        else
            BuildVisualContent(a, xmlElement);

        // Only a newly built element is painted; the wrapper branch leaves xpsElement null, so
        // nothing is painted for it here.
        if (xpsElement != null)
            xpsElement.Paint(this, xmlElement);
    }

    /// <summary>Builds the elements held inside a 3D visual wrapper.</summary>
    private void BuildVisualContent(XpsElement a, System.Xml.XmlElement b)
    {
        // Elements with any other local name are dropped without output.
        if (b.LocalName != StringTable.Lookup(-823205382))
            return;

        System.Xml.XmlNode c1 = null;
        System.Xml.XmlNode c2 = null;

        // Every child is scanned, and a later match overwrites an earlier one, so the last
        // qualifying child of each kind wins.
        foreach (System.Xml.XmlNode xmlNode in b.ChildNodes)
        {
            string localName = xmlNode.LocalName;
            if (localName == StringTable.Lookup(-823205405))
            {
                // A missing attribute yields null through ?. and simply fails the comparison
                // instead of throwing.
                string str = xmlNode.Attributes[StringTable.Lookup(-823205497)]?.Value;
                if (str == StringTable.Lookup(-823205452))
                    c1 = xmlNode;
            }
            else if (localName == StringTable.Lookup(-823205482))
            {
                c2 = xmlNode;
            }
        }

        System.Xml.XmlNode xmlNode1;
        // The attribute-matched child takes priority over the fallback child; with neither present
        // nothing is built.
        if (c1 != null)
        {
            xmlNode1 = (System.Xml.XmlElement)c1;
        }
        else
        {
            if (c2 == null)
                return;
            xmlNode1 = (System.Xml.XmlElement)c2;
        }

        // Each child goes back through BuildElement with the same parent, so nested wrappers
        // resolve recursively.
        foreach (System.Xml.XmlNode node in xmlNode1)
            BuildElement(a, node);
    }
}
