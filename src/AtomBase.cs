using System;

/// <summary>
/// Base of the typed value atoms. Each atom carries a name and one value; GetKind tells the
/// value's type by a number, and CopyFrom on the atoms switches on that number to convert.
/// </summary>
internal abstract class AtomBase
{
    private string name;

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// The kind number of the atom's value type.
    /// </summary>
    public abstract int GetKind();

    public abstract object GetBoxedValue();

    public abstract void SetBoxedValue(object value);

    /// <summary>
    /// A copy with the same name and value.
    /// </summary>
    public virtual AtomBase Clone()
    {
        return (AtomBase)MemberwiseClone();
    }

    /// <summary>
    /// Takes the name of the source and its value, converted to this atom's type by SetBoxedValue.
    /// </summary>
    public virtual AtomBase CopyFrom(AtomBase source)
    {
        SetName(source.GetName());
        SetBoxedValue(source.GetBoxedValue());
        return this;
    }
}
