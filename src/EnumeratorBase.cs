/// <summary>
/// Steps through the values of a font table: MoveNext advances, GetCurrent (or Current) reads
/// the value reached.
/// </summary>
internal abstract class EnumeratorBase<T>
{
    /// <summary>
    /// Advances to the next value; false when there is none left.
    /// </summary>
    public abstract bool MoveNext();

    /// <summary>
    /// The value the last successful MoveNext reached.
    /// </summary>
    public abstract T GetCurrent();

    public T Current
    {
        get { return GetCurrent(); }
    }
}
