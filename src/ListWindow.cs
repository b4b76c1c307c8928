/*
 * Exposes a window over a shared list, starting at an offset and covering a count of items.
 * GetItem positions are relative to the offset. Advance moves the start forward and Retreat pulls
 * the end back, while SetOffset, SetEnd and SetCount clamp so the window never runs past the end
 * of the list. Clone copies only the offset, count and list reference, so clones share one list
 * and can be narrowed independently.
 */
using System.Collections.Generic;
internal sealed class ListWindow<T0> {
    public ListWindow(System.Collections.Generic.List<T0> a) {
        if (a == null) {
            throw new System.ArgumentNullException(StringTable.Lookup(-823300766));
        }
        items = a;
        // SetOffset(0) runs while count is still 0 and leaves the window empty. SetCount then
        // widens it to the whole list.
        this.SetOffset(0);
        this.SetCount(a.Count);
    }
    private System.Collections.Generic.List<T0> items;
    private int count;
    private int offset;
    public T0 GetItem(int i) {
        // Throws for any index outside the window. Last on an empty window also throws, because
        // its index is -1.
        if (i < 0 || i >= GetCount()) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(-823300841));
        }
        return items[GetOffset() + i];
    }
    public void Advance(int a) {
        this.SetOffset(GetOffset() + a);
    }
    public void Retreat(int a) {
        this.SetEnd(GetEnd() - a);
    }
    public ListWindow<T0> Clone() {
        return (ListWindow<T0>)MemberwiseClone();
    }
    public T0 First() {
        return this.GetItem(0);
    }
    public bool HasItems() {
        return GetCount() > 0;
    }
    public T0 Last() {
        return this.GetItem(GetCount() - 1);
    }
    public int GetOffset() {
        return offset;
    }
    public void SetOffset(int a) {
        // The end stays fixed. With offset 2 and count 5 (end 7), SetOffset(4) leaves count 3, and
        // SetOffset(9) clamps to offset 7 with count 0.
        int b = GetEnd();
        if (a <= GetEnd()) {
            offset = a;
        }
        else {
            offset = GetEnd();
        }
        this.SetCount(b - offset);
    }
    public int GetEnd() {
        return GetOffset() + GetCount();
    }
    public void SetEnd(int a) {
        // An end before the offset empties the window instead of giving a negative count.
        if (a < GetOffset()) {
            this.SetCount(0);
            return;
        }
        this.SetCount(a - offset);
    }
    public int GetCount() {
        return count;
    }
    public void SetCount(int a) {
        // Caps the count at the items left after the offset. For example, a 10-item list with
        // offset 7 and SetCount(5) gets count 3.
        if (GetOffset() + a > this.GetItems().Count) {
            count = this.GetItems().Count - GetOffset();
        }
        else
            count = a;
    }
    public System.Collections.Generic.List<T0> GetItems() {
        return items;
    }
    public void SetItems(System.Collections.Generic.List<T0> a) {
        // Offset and count are kept as they are; they are not re-clamped to the new list.
        items = a;
    }
}
