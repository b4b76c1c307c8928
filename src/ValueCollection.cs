using System.Collections.Generic;

/// <summary>
/// Steps through the values of a collection.
/// </summary>
internal sealed class ValueCollection<T> : EnumeratorBase<T>
{
    private readonly IEnumerator<T> values;

    public ValueCollection(IEnumerable<T> values)
    {
        this.values = values.GetEnumerator();
    }

    public override bool MoveNext()
    {
        return values.MoveNext();
    }

    public override T GetCurrent()
    {
        return values.Current;
    }
}
