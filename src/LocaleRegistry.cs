using System.Collections.Generic;

/// <summary>
/// Knows the element serializers of a scene document: one per kind of scene node.
/// </summary>
internal sealed class LocaleRegistry
{
    private static readonly LocaleRegistry instance = new LocaleRegistry();

    private LocaleRegistry()
    {
    }

    public static LocaleRegistry GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// A fresh list of the serializers, in the order they are asked: the first one that accepts a
    /// node writes it.
    /// </summary>
    public IList<ElementSerializer> CreateSerializers()
    {
        List<ElementSerializer> serializers = new List<ElementSerializer>();
        serializers.Add(new StateContainerSerializer());
        serializers.Add(new SizedShapeSerializer());
        serializers.Add(new QuadShapeCodec());
        serializers.Add(new PathSerializer());
        serializers.Add(new ElementWriter2());
        serializers.Add(new ElementSerializer2());
        return serializers;
    }
}
