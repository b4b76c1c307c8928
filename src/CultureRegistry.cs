internal sealed partial class CultureRegistry {
    /// <summary>
    /// Maps each locale to the first name registered for it. Later names for the same locale are
    /// ignored.
    /// </summary>
    private System.Collections.Generic.Dictionary<LocaleId, string> namesByLocale = new System.Collections.Generic.Dictionary<LocaleId, string>();
    /// <summary>
    /// Used as a set of names; every value stored is 0.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, int> names = new System.Collections.Generic.Dictionary<string, int>();
    public CultureRegistry() {
    }
    public CultureRegistry(string a)
        : this() {
        // The given name is registered under EnglishUnitedStates, so GetPreferredName returns it.
        this.AddLocale(a, LocaleId.EnglishUnitedStates);
    }
    public void AddLocale(string a, LocaleId lcid) {
        // A name that is already present is still recorded for a new locale below. A locale that
        // is already mapped keeps its first name.
        if (!names.ContainsKey(a)) {
            names.Add(a, 0);
        }
        if (!namesByLocale.ContainsKey(lcid)) {
            namesByLocale.Add(lcid, a);
        }
    }
    public bool ContainsLocale(string name) {
        return names.ContainsKey(name);
    }
    public string[] GetLocaleNames() {
        string[] localeNames = new string[names.Keys.Count];
        int index = 0;
        // Names come out in the dictionary's enumeration order.
        foreach (string name in names.Keys) {
            localeNames[index++] = name;
        }
        return localeNames;
    }
    public string GetPreferredName() {
        string guessFontName = string.Empty;
        // The first name enumerated is kept as a fallback, and the first English locale enumerated
        // wins. Example: French "A" then EnglishUnitedKingdom "B" returns "B", French alone
        // returns "A", and an empty registry returns string.Empty.
        foreach (LocaleId lcid in namesByLocale.Keys) {
            if (string.IsNullOrEmpty(guessFontName)) {
                guessFontName = namesByLocale[lcid];
            }
            switch (lcid) {
                case LocaleId.EnglishUnitedStates:
                case LocaleId.EnglishAustralia:
                case LocaleId.EnglishUnitedKingdom:
                case LocaleId.EnglishCanada:
                case LocaleId.EnglishNewZealand:
                    return namesByLocale[lcid];
            }
        }
        return guessFontName;
    }
    public override int GetHashCode() {
        return base.GetHashCode();
    }
    public static bool operator ==(CultureRegistry a, string b) {
        // A null registry equals only a null string. Otherwise the result is the name-membership
        // test in Equals.
        if ((object)a != null) {
            return a.Equals(b);
        }
        return object.Equals(null, b);
    }
    public static bool operator ==(string a, CultureRegistry b) {
        if ((object)b != null) {
            return b.Equals(a);
        }
        return object.Equals(null, a);
    }
    public static bool operator !=(CultureRegistry a, string b) {
        if ((object)a != null) {
            return !a.Equals(b);
        }
        return !object.Equals(null, b);
    }
    public static bool operator !=(string a, CultureRegistry b) {
        if ((object)b != null) {
            return !b.Equals(a);
        }
        return !object.Equals(null, a);
    }
    public override bool Equals(object obj) {
        // Comparing with a string tests whether that string is a registered name. Any other object
        // falls back to reference equality.
        if (obj is string) {
            return ContainsLocale((string)obj);
        }
        return base.Equals(obj);
    }
}
