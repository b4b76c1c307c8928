/// <summary>
/// One key and value read from a font program or a metrics file, with the kind of its value.
/// </summary>
internal sealed class PdfDictionary
{
    private string key;
    private object value;
    private PropertyType type;

    public PdfDictionary()
    {
    }

    public string GetKey()
    {
        return key;
    }

    public void SetKey(string value)
    {
        key = value;
    }

    public object GetValue()
    {
        return value;
    }

    public void SetValue(object value)
    {
        this.value = value;
    }

    public PropertyType GetValueType()
    {
        return type;
    }

    public void SetType(PropertyType value)
    {
        type = value;
    }
}
