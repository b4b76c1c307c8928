/// <summary>
/// Something that keeps a count that its owner sets and reads back.
/// </summary>
internal interface ICountHolder
{
    int GetCount();

    void SetCount(int value);
}
