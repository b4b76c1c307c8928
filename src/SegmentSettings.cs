/// <summary>
/// Settings record whose Kind always returns 2. It carries a label, enabled and hidden flags, an
/// items array, and start and end indices. Both indices begin at -1 and the other fields at their
/// defaults until set. Setters store values as given, and GetItems returns the stored array
/// reference itself.
/// </summary>
internal sealed class SegmentSettings : KindedRecord
{
    /* Private Fields */

    private string label;

    private bool enabled;

    private bool hidden;

    private SegmentSettingsItem[] items;

    private int startIndex = -1;

    private int endIndex = -1;

    public SegmentSettings() { }

    /* Properties */
    public string GetLabel() {
        return label;
    }

    public void SetLabel(string value) {
        label = value;
    }

    public bool IsEnabled() {
        return enabled;
    }

    public void SetEnabled(bool value) {
        enabled = value;
    }

    public bool IsHidden() {
        return hidden;
    }

    public void SetHidden(bool value) {
        hidden = value;
    }

    public SegmentSettingsItem[] GetItems() {
        return items;
    }

    public void SetItems(SegmentSettingsItem[] value) {
        items = value;
    }

    public int GetStartIndex() {
        return startIndex;
    }

    public void SetStartIndex(int value) {
        startIndex = value;
    }

    public int GetEndIndex() {
        return endIndex;
    }

    public void SetEndIndex(int value) {
        endIndex = value;
    }

    /* (Overridden) */
    [System.Runtime.CompilerServices.SpecialName]
    public override byte Kind() {
        return 2;
    }

}
