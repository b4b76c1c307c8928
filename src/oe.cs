/// <summary>
/// Something that keeps a count that its owner sets and reads back.
/// </summary>
internal interface oe
{
    int GetCount();

    void SetCount(int value);
}
