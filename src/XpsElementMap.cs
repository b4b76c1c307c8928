/// <summary>
/// Holds keyed resources read from the child elements of an XML element, for lookup by key and
/// enumeration. ParseElements builds a model element from each child according to its local name: a
/// matrix, a path geometry or one of five brush kinds. It stores each one under the value of the
/// child's key attribute, and AddElement stores one built elsewhere. Children that are not
/// elements, or whose name matches none of these, are skipped. A missing key or a duplicate key
/// throws.
/// </summary>
internal sealed class XpsElementMap : System.Collections.Generic.IEnumerable<Aspose.Xps.XpsModel.XpsElement>, System.Collections.IEnumerable
{
    protected readonly DocumentContext2 context;
    protected readonly System.Xml.XmlElement element;
    /// <summary>
    /// Keys are compared case-sensitively, the Dictionary default. Enumeration follows the
    /// dictionary's order, which it does not promise will match the order of parsing.
    /// </summary>
    private System.Collections.Generic.IDictionary<string, Aspose.Xps.XpsModel.XpsElement> elements = new System.Collections.Generic.Dictionary<string, Aspose.Xps.XpsModel.XpsElement>();
    internal XpsElementMap(DocumentContext2 context)
    {
        this.context = context;
    }
    internal void ParseElements(System.Xml.XmlElement parent)
    {
        foreach (object child in parent)
        {
            System.Xml.XmlElement node = child as System.Xml.XmlElement;
            if (node != null)
            {
                // The attribute indexer yields null when the attribute is absent, so a missing key
                // and an empty value both reach the check below.
                string key = node.Attributes[StringTable.Lookup(-823205530)] != null ? node.Attributes[StringTable.Lookup(-823205530)].Value : null;
                if (System.String.IsNullOrEmpty(key))
                {
                    throw new System.ArgumentException(string.Format(StringTable.Lookup(-823205606), node.Name));
                }
                Aspose.Xps.XpsModel.XpsElement item = null;
                string name = node.LocalName;
                // This is the same name that XpsElementName.MatrixTransform holds.
                if (name == StringTable.Lookup(-823205819))
                {
                    // A matrix that fails to parse throws with the same message format, filled
                    // with the key instead of the element name. A parsed one is rebuilt from its
                    // six components as a new XpsMatrix.
                    AffineMatrix2 matrix = Aspose.Xps.XpsModel.XpsMatrix.ParseMatrix(node, this.context);
                    if (matrix == null)
                    {
                        throw new System.ArgumentException(string.Format(StringTable.Lookup(-823205606), key));
                    }
                    item = new Aspose.Xps.XpsModel.XpsMatrix(this.context, matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY());
                }
                else if (name == StringTable.Lookup(-823221081))
                {
                    item = new Aspose.Xps.XpsModel.XpsPathGeometry(node, this.context);
                }
                else if (name == StringTable.Lookup(-823305125) || name == StringTable.Lookup(-823305099) || name == StringTable.Lookup(-823225340) || name == StringTable.Lookup(-823304386) || name == StringTable.Lookup(-823220887))
                {
                    item = Aspose.Xps.XpsModel.XpsBrush.FromElement(node, this.context);
                }
                if (item != null)
                {
                    item.SetKey(key);
                    // Dictionary.Add throws ArgumentException when the key is already present, so
                    // a repeated key stops the parse, and the items added before it stay in the
                    // map.
                    this.elements.Add(key, item);
                }
            }
        }
    }
    internal bool TryGetElement(string key, out Aspose.Xps.XpsModel.XpsElement element)
    {
        element = null;
        // The empty-map shortcut returns false without looking at the key.
        if (this.elements.Count == 0)
        {
            return false;
        }
        return this.elements.TryGetValue(key, out element);
    }
    internal void AddElement(string key, Aspose.Xps.XpsModel.XpsElement element)
    {
        this.elements.Add(key, element);
    }
    public System.Collections.Generic.IEnumerator<Aspose.Xps.XpsModel.XpsElement> GetEnumerator()
    {
        return this.elements.Values.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
