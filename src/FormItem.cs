/// <summary>
/// An item of an ItemCollection, found there by identifier or name and counted when matched.
/// </summary>
internal sealed class FormItem
{
    private bool matched;

    public int Identifier { get; set; }

    public string Name { get; set; }

    public bool IsMatched()
    {
        return matched;
    }

    public void SetMatched(bool value)
    {
        matched = value;
    }
}
