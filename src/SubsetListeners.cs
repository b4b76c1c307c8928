using System.Collections.Generic;

/// <summary>
/// The listeners of a subset font's three change events; each list is told of its own event.
/// </summary>
internal sealed class SubsetListeners
{
    public readonly List<xq> djx = new List<xq>();
    public readonly List<aup> djy = new List<aup>();
    public readonly List<aim> djz = new List<aim>();
}
