/// <summary>
/// Holds one binary-entry context and finds the element serializer for a scene node or for a markup
/// element name. The serializer list is built from the shared registry on the first lookup and kept
/// for this provider; each lookup scans it in registry order and returns the first match, or null
/// when none matches.
/// </summary>
internal class LocaleProvider
{
    private System.Collections.Generic.IList<ElementSerializer> serializers;
    private LocaleContext context;
    /// <summary>
    /// The culture the binary-entry context uses to format entry indexes, so the written numbers do
    /// not depend on the machine's culture.
    /// </summary>
    public readonly System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo(StringTable.Lookup(-823317446));
    protected LocaleProvider()
    {
        this.context = new LocaleContext(this);
    }
    private static readonly LocaleRegistry registry = LocaleRegistry.GetInstance();
    private System.Collections.Generic.IList<ElementSerializer> GetSerializers()
    {
        if (this.serializers == null)
        {
            this.serializers = LocaleProvider.registry.CreateSerializers();
        }
        return this.serializers;
    }
    public LocaleContext Context()
    {
        return this.context;
    }
    public ElementSerializer GetSerializer(ContentNode node)
    {
        foreach (ElementSerializer serializer in this.GetSerializers())
        {
            if (serializer.CanHandle(node))
            {
                return serializer;
            }
        }
        return null;
    }
    public ElementSerializer FindByName(string name)
    {
        foreach (ElementSerializer serializer in this.GetSerializers())
        {
            if (serializer.HasElementName(name))
            {
                return serializer;
            }
        }
        return null;
    }
}
