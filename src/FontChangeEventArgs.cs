using System;

/// <summary>
/// What a font tells the listeners of one of its change events; the event itself says what
/// changed.
/// </summary>
internal class FontChangeEventArgs : EventArgs
{
}
