using System;
using System.Text;

sealed class CompositeKey : IComparable<CompositeKey>
{
    protected int Group;

    protected int Layer;

    protected int Slot;

    protected int Index;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="CompositeKey"/>.
    /// </summary>
    internal CompositeKey(int group, int layer, int slot, int index)
    {
        Group = group;
        Layer = layer;
        Slot = slot;
        Index = index;
    }

    internal int GetGroup()
    {
        return Group;
    }

    internal int GetLayer()
    {
        return Layer;
    }

    internal int GetSlot()
    {
        return Slot;
    }

    internal int GetIndex()
    {
        return Index;
    }

    public string ToDisplayString()
    {
        StringBuilder sbResult = new StringBuilder(StringTable.Lookup(-823328562));
        // Casting to the enum prints its member name rather than the number.
        sbResult.Append((CharMapTable.PlatformEncoding)Group);
        sbResult.Append(StringTable.Lookup(-823328575));
        sbResult.Append(String.Format(StringTable.Lookup(-823312539), Layer));
        sbResult.Append(StringTable.Lookup(-823328524));
        sbResult.Append(String.Format(StringTable.Lookup(-823312539), Slot));
        sbResult.Append(StringTable.Lookup(-823328533));
        sbResult.Append(Index);
        return sbResult.ToString();
    }

    /// <summary>
    /// Parts are compared in order Group, Layer, Slot, Index, and only the sign of the result
    /// counts.
    /// </summary>
    public int CompareTo(CompositeKey id) {
        if (Group != id.Group) {
            return Group - id.Group;
        }

        if (Layer != id.Layer) {
            return Layer - id.Layer;
        }

        if (Slot != id.Slot) {
            return Slot - id.Slot;
        }

        return Index - id.Index;
    }

    /// <summary>
    /// Проверяет, равен ли текущий экземпляр другому объекту того же типа.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true, если текущий объект равен параметру <paramref name="other"/>; в противном случае — false.
    /// </returns>
    public bool IsSameAs(CompositeKey other)
    {
        // The casts to object bypass the overloaded == operator, which would otherwise call back
        // into Equals and this method.
        if ((object)other == null)
            return false;
        if ((object)this == other)
            return true;
        return other.Group == Group && other.Layer == Layer && other.Slot == Slot && other.Index == Index;
    }

    /// <summary>
    /// Определяет, равен ли заданный объект Object текущему объекту Object.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    /// <returns>
    /// true, если заданный объект Object равен текущему объекту Object; в противном случае — false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // A null or an object of another type becomes null here and compares as not equal.
        return IsSameAs(obj as CompositeKey);
    }

    /// <summary>
    /// Хэш-функция для этого типа.
    /// </summary>
    /// <returns>Значение хэш-кода для объекта.</returns>
    public override int GetHashCode()
    {
        // Only the low bits of each part are mixed in: Layer 6 bits at 26, Index 6 bits at 16,
        // Group 4 bits at 12, Slot 8 bits at 0. For example, Group 3, Layer 1, Slot 10, Index 2
        // gives 0x0402300A. Keys that differ only in higher bits collide, but equal keys always
        // hash alike.
        return ((Layer & 0x3F) << 26) | ((Index & 0x03F) << 16) | ((Group & 0xF) << 12) | (Slot & 0xFF);
    }

    /// <summary>
    /// Операция "равно".
    /// </summary>
    public static bool operator ==(CompositeKey left, CompositeKey right)
    {
        // The static object.Equals handles null on either side before calling the override, so two
        // nulls are equal and one null is unequal.
        return Equals(left, right);
    }

    /// <summary>
    /// Операция "не равно".
    /// </summary>
    public static bool operator !=(CompositeKey left, CompositeKey right)
    {
        return !Equals(left, right);
    }
}
