/*
 * Content node that carries one string and writes it under a fixed name.
 */
using System.Runtime.CompilerServices;

internal sealed class LocalizedStringCommand : ContentNode2
{
    internal LocalizedStringCommand(DocumentContext3 a, string b) : base(a)
    {
        this.value = b;
    }

    /// <summary>
    /// Writes the constructor's value as a single entry named by a StringTable lookup; GetKey
    /// returns another fixed lookup.
    /// </summary>
    [TableLoadAttribute(true)]
    internal override void WriteParameters(ContentWriter a)
    {
        a.WriteEntry(StringTable.Lookup(-823297955), this.value);
    }

    [SpecialName]
    internal override string GetKey()
    {
        return StringTable.Lookup(-823310789);
    }

    private readonly string value;
}
