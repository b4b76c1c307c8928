/// <summary>
/// A state layer that hands a property bag to the bag laid over it.
/// </summary>
internal sealed class PropertyBagLayer : IStateHolder
{
    private readonly IPropertyBag storage;

    public PropertyBagLayer(IPropertyBag storage)
    {
        this.storage = storage;
    }

    public IPropertyBag GetStorage()
    {
        return storage;
    }
}
