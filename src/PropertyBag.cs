using System.Collections.Generic;

/// <summary>
/// Values stored by key, laid over a lower layer: a key not set here is read from the layer
/// below, so a bag can stand on shared defaults without copying them.
/// </summary>
internal class PropertyBag : IPropertyBag
{
    private readonly Dictionary<object, object> values = new Dictionary<object, object>();
    private IStateHolder lower;

    public PropertyBag()
    {
    }

    /// <summary>
    /// The value set here for key, else the lower layer's value, else null.
    /// </summary>
    public object Property(object key)
    {
        object value;
        if (values.TryGetValue(key, out value))
        {
            return value;
        }
        if (lower != null && lower.GetStorage() != null)
        {
            return lower.GetStorage().Property(key);
        }
        return null;
    }

    public void Property(object key, object value)
    {
        values[key] = value;
    }

    public IStateHolder Property()
    {
        return lower;
    }

    /// <summary>
    /// Puts the bag over another layer, in place of the one it stood on.
    /// </summary>
    public void Property(IStateHolder holder)
    {
        lower = holder;
    }

    protected void SetValue(object key, object value)
    {
        Property(key, value);
    }
}
