using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The parts of a package, found by name without regard to case or to a leading slash, in the
/// order they were added.
/// </summary>
internal sealed class PackageParts : IEnumerable<TicketOptions>
{
    /// <summary>
    /// Compares part names without regard to case or to a leading slash.
    /// </summary>
    internal static readonly IEqualityComparer<string> NameComparer = new PartNameComparer();

    private readonly List<TicketOptions> items = new List<TicketOptions>();
    private readonly Dictionary<string, TicketOptions> byName = new Dictionary<string, TicketOptions>(NameComparer);

    /// <summary>
    /// Adds the part; a part of the same name is replaced.
    /// </summary>
    internal void AddOrReplace(TicketOptions part)
    {
        TicketOptions existing;
        if (byName.TryGetValue(part.GetName(), out existing))
        {
            items.Remove(existing);
        }
        byName[part.GetName()] = part;
        items.Add(part);
    }

    /// <summary>
    /// The part of that name, or null.
    /// </summary>
    internal TicketOptions Find(string name)
    {
        TicketOptions part;
        return byName.TryGetValue(name, out part) ? part : null;
    }

    internal int Count
    {
        get { return items.Count; }
    }

    public IEnumerator<TicketOptions> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private sealed class PartNameComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return StringComparer.OrdinalIgnoreCase.Equals(Trim(x), Trim(y));
        }

        public int GetHashCode(string name)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Trim(name));
        }

        private static string Trim(string name)
        {
            return name == null ? null : name.TrimStart('/');
        }
    }
}
