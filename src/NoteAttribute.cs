/*
 * Attribute carrying one optional free-text note, set by a constructor or by the Note property. It
 * can mark types, members, constructors, fields, events and delegates, at most once per target,
 * and is not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
[NoteAttribute("Autoporter functionality. Not needed in java.")]
internal sealed class NoteAttribute : Attribute
{
    private string note;

    public NoteAttribute()
    {
    }

    public NoteAttribute(string note)
    {
        this.note = note;
    }

    public string Note
    {
        get
        {
            return note;
        }
        set
        {
            note = value;
        }
    }
}
