/// <summary>
/// A font table whose parts can be stepped through.
/// </summary>
internal interface ITableEnumerable<T>
{
    EnumeratorBase<T> CreateEnumerator();
}
