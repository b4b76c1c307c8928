/// <summary>
/// A state layer that hands a property bag to the bag laid over it.
/// </summary>
internal sealed class agq : IStateHolder
{
    private readonly IPropertyBag storage;

    public agq(IPropertyBag storage)
    {
        this.storage = storage;
    }

    public IPropertyBag GetStorage()
    {
        return storage;
    }
}
