/*
 * An attribute with no members, allowed once on constructors, methods or properties, and
 * inherited.
 */
using System;

[NoteAttribute("Autoporter attribute - not needed in java.")]
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
internal sealed class PortingNoteAttribute : Attribute
{
	public PortingNoteAttribute()
	{
	}
}
