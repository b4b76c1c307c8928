/// <summary>
/// Maps integer codes to name strings, and reading a code that is not present returns null instead
/// of throwing. LoadDefaults fills the table through AddOctalEntry, which parses each key string as
/// base 8 before storing the pair. SetEntry and the indexer setter add or overwrite a single entry
/// directly.
/// </summary>
internal sealed class CharacterNameMap : System.Collections.Generic.Dictionary<int, string> {
    public CharacterNameMap() {
    }
    public void SetEntry(int a, string b) {
        // Overwrites any name already stored for the same code, where Dictionary.Add would throw
        // on the duplicate key.
        this[a] = b;
    }
    /// <summary>
    /// Hides the Dictionary indexer, so code that holds this object as a Dictionary&lt;int,
    /// string&gt; reaches the base indexer, which throws KeyNotFoundException for absent keys.
    /// IndexerName sets the name under which this indexer is exposed to other .NET languages.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("CharacterName")]
    public string this[int a] {
        get {
            // A missing code gives null, so a caller cannot tell an absent code from one stored
            // with a null name.
            if (!this.ContainsKey(a))
                return null;
            return base[a];
        }
        set {
            // Assigning through the base indexer adds a new key or replaces the existing value.
            base[a] = value;
        }
    }
    public void LoadDefaults() {
        // Each call pairs a key string, read as octal, with its name. If a code appears twice the
        // later name stays, and calling LoadDefaults again overwrites the same keys rather than
        // adding new ones.
        AddOctalEntry(StringTable.Lookup(-823275434), StringTable.Lookup(-823288733));
        AddOctalEntry(StringTable.Lookup(-823275448), StringTable.Lookup(-823288906));
        AddOctalEntry(StringTable.Lookup(-823275454), StringTable.Lookup(-823288725));
        AddOctalEntry(StringTable.Lookup(-823275404), StringTable.Lookup(-823288717));
        AddOctalEntry(StringTable.Lookup(-823275410), StringTable.Lookup(-823288709));
        AddOctalEntry(StringTable.Lookup(-823275424), StringTable.Lookup(-823288765));
        AddOctalEntry(StringTable.Lookup(-823275494), StringTable.Lookup(-823288757));
        AddOctalEntry(StringTable.Lookup(-823275508), StringTable.Lookup(-823288749));
        AddOctalEntry(StringTable.Lookup(-823275514), StringTable.Lookup(-823288741));
        AddOctalEntry(StringTable.Lookup(-823275464), StringTable.Lookup(-823287901));
        AddOctalEntry(StringTable.Lookup(-823275470), StringTable.Lookup(-823287893));
        AddOctalEntry(StringTable.Lookup(-823275484), StringTable.Lookup(-823287885));
        AddOctalEntry(StringTable.Lookup(-823275298), StringTable.Lookup(-823287877));
        AddOctalEntry(StringTable.Lookup(-823275312), StringTable.Lookup(-823290292));
        AddOctalEntry(StringTable.Lookup(-823275318), StringTable.Lookup(-823287933));
        AddOctalEntry(StringTable.Lookup(-823275268), StringTable.Lookup(-823287925));
        AddOctalEntry(StringTable.Lookup(-823275274), StringTable.Lookup(-823287917));
        AddOctalEntry(StringTable.Lookup(-823275288), StringTable.Lookup(-823291616));
        AddOctalEntry(StringTable.Lookup(-823275294), StringTable.Lookup(-823289163));
        AddOctalEntry(StringTable.Lookup(-823275372), StringTable.Lookup(-823287909));
        AddOctalEntry(StringTable.Lookup(-823275378), StringTable.Lookup(-823287837));
        AddOctalEntry(StringTable.Lookup(-823275392), StringTable.Lookup(-823287829));
        AddOctalEntry(StringTable.Lookup(-823275334), StringTable.Lookup(-823287821));
        AddOctalEntry(StringTable.Lookup(-823275348), StringTable.Lookup(-823287813));
        AddOctalEntry(StringTable.Lookup(-823275354), StringTable.Lookup(-823287869));
        AddOctalEntry(StringTable.Lookup(-823275176), StringTable.Lookup(-823287861));
        AddOctalEntry(StringTable.Lookup(-823275182), StringTable.Lookup(-823287853));
        AddOctalEntry(StringTable.Lookup(-823275196), StringTable.Lookup(-823287845));
        AddOctalEntry(StringTable.Lookup(-823275138), StringTable.Lookup(-823288029));
        AddOctalEntry(StringTable.Lookup(-823275152), StringTable.Lookup(-823288021));
        AddOctalEntry(StringTable.Lookup(-823275158), StringTable.Lookup(-823287977));
        AddOctalEntry(StringTable.Lookup(-823275236), StringTable.Lookup(-823289670));
        AddOctalEntry(StringTable.Lookup(-823275242), StringTable.Lookup(-823289223));
        AddOctalEntry(StringTable.Lookup(-823275256), StringTable.Lookup(-823288367));
        AddOctalEntry(StringTable.Lookup(-823275262), StringTable.Lookup(-823287950));
        AddOctalEntry(StringTable.Lookup(-823275212), StringTable.Lookup(-823288243));
        AddOctalEntry(StringTable.Lookup(-823275218), StringTable.Lookup(-823288553));
        AddOctalEntry(StringTable.Lookup(-823275232), StringTable.Lookup(-823288805));
        AddOctalEntry(StringTable.Lookup(-823275046), StringTable.Lookup(-823287969));
        AddOctalEntry(StringTable.Lookup(-823275060), StringTable.Lookup(-823288055));
        AddOctalEntry(StringTable.Lookup(-823275066), StringTable.Lookup(-823333663));
        AddOctalEntry(StringTable.Lookup(-823275016), StringTable.Lookup(-823288209));
        AddOctalEntry(StringTable.Lookup(-823275022), StringTable.Lookup(-823288196));
        AddOctalEntry(StringTable.Lookup(-823275036), StringTable.Lookup(-823288007));
        AddOctalEntry(StringTable.Lookup(-823275106), StringTable.Lookup(-823288036));
        AddOctalEntry(StringTable.Lookup(-823275120), StringTable.Lookup(-823295471));
        AddOctalEntry(StringTable.Lookup(-823275126), StringTable.Lookup(-823341184));
        AddOctalEntry(StringTable.Lookup(-823275076), StringTable.Lookup(-823288153));
        AddOctalEntry(StringTable.Lookup(-823275082), StringTable.Lookup(-823294996));
        AddOctalEntry(StringTable.Lookup(-823275096), StringTable.Lookup(-823289708));
        AddOctalEntry(StringTable.Lookup(-823275102), StringTable.Lookup(-823289410));
        AddOctalEntry(StringTable.Lookup(-823273900), StringTable.Lookup(-823295008));
        AddOctalEntry(StringTable.Lookup(-823273906), StringTable.Lookup(-823288626));
        AddOctalEntry(StringTable.Lookup(-823273920), StringTable.Lookup(-823288466));
        AddOctalEntry(StringTable.Lookup(-823273862), StringTable.Lookup(-823289448));
        AddOctalEntry(StringTable.Lookup(-823273876), StringTable.Lookup(-823288145));
        AddOctalEntry(StringTable.Lookup(-823273882), StringTable.Lookup(-823341145));
        AddOctalEntry(StringTable.Lookup(-823273960), StringTable.Lookup(-823341129));
        AddOctalEntry(StringTable.Lookup(-823273966), StringTable.Lookup(-823289389));
        AddOctalEntry(StringTable.Lookup(-823273980), StringTable.Lookup(-823288329));
        AddOctalEntry(StringTable.Lookup(-823273922), StringTable.Lookup(-823295391));
        AddOctalEntry(StringTable.Lookup(-823273936), StringTable.Lookup(-823290170));
        AddOctalEntry(StringTable.Lookup(-823273942), StringTable.Lookup(-823288137));
        AddOctalEntry(StringTable.Lookup(-823273764), StringTable.Lookup(-823288585));
        AddOctalEntry(StringTable.Lookup(-823273770), StringTable.Lookup(-823341084));
        AddOctalEntry(StringTable.Lookup(-823273784), StringTable.Lookup(-823341871));
        AddOctalEntry(StringTable.Lookup(-823273790), StringTable.Lookup(-823341884));
        AddOctalEntry(StringTable.Lookup(-823273740), StringTable.Lookup(-823288783));
        AddOctalEntry(StringTable.Lookup(-823273746), StringTable.Lookup(-823288438));
        AddOctalEntry(StringTable.Lookup(-823273760), StringTable.Lookup(-823289421));
        AddOctalEntry(StringTable.Lookup(-823273830), StringTable.Lookup(-823288129));
        AddOctalEntry(StringTable.Lookup(-823273844), StringTable.Lookup(-823391955));
        AddOctalEntry(StringTable.Lookup(-823273850), StringTable.Lookup(-823288687));
        AddOctalEntry(StringTable.Lookup(-823273800), StringTable.Lookup(-823391942));
        AddOctalEntry(StringTable.Lookup(-823273806), StringTable.Lookup(-823291177));
        AddOctalEntry(StringTable.Lookup(-823273820), StringTable.Lookup(-823288694));
        AddOctalEntry(StringTable.Lookup(-823273634), StringTable.Lookup(-823341422));
        AddOctalEntry(StringTable.Lookup(-823273648), StringTable.Lookup(-823288185));
        AddOctalEntry(StringTable.Lookup(-823273654), StringTable.Lookup(-823289121));
        AddOctalEntry(StringTable.Lookup(-823273604), StringTable.Lookup(-823287985));
        AddOctalEntry(StringTable.Lookup(-823273610), StringTable.Lookup(-823288829));
        AddOctalEntry(StringTable.Lookup(-823273624), StringTable.Lookup(-823289595));
        AddOctalEntry(StringTable.Lookup(-823273630), StringTable.Lookup(-823289646));
        AddOctalEntry(StringTable.Lookup(-823273708), StringTable.Lookup(-823341208));
        AddOctalEntry(StringTable.Lookup(-823273714), StringTable.Lookup(-823341187));
        AddOctalEntry(StringTable.Lookup(-823273728), StringTable.Lookup(-823288177));
        AddOctalEntry(StringTable.Lookup(-823273670), StringTable.Lookup(-823295412));
        AddOctalEntry(StringTable.Lookup(-823273684), StringTable.Lookup(-823288453));
        AddOctalEntry(StringTable.Lookup(-823273690), StringTable.Lookup(-823288169));
        AddOctalEntry(StringTable.Lookup(-823273512), StringTable.Lookup(-823288161));
        AddOctalEntry(StringTable.Lookup(-823273518), StringTable.Lookup(-823288089));
        AddOctalEntry(StringTable.Lookup(-823273532), StringTable.Lookup(-823288081));
        AddOctalEntry(StringTable.Lookup(-823273474), StringTable.Lookup(-823288795));
        AddOctalEntry(StringTable.Lookup(-823273488), StringTable.Lookup(-823290279));
        AddOctalEntry(StringTable.Lookup(-823273494), StringTable.Lookup(-823288073));
        AddOctalEntry(StringTable.Lookup(-823273572), StringTable.Lookup(-823333884));
        AddOctalEntry(StringTable.Lookup(-823273578), StringTable.Lookup(-823288065));
        AddOctalEntry(StringTable.Lookup(-823273592), StringTable.Lookup(-823288638));
        AddOctalEntry(StringTable.Lookup(-823273598), StringTable.Lookup(-823288342));
        AddOctalEntry(StringTable.Lookup(-823273548), StringTable.Lookup(-823288121));
        AddOctalEntry(StringTable.Lookup(-823273554), StringTable.Lookup(-823291607));
        AddOctalEntry(StringTable.Lookup(-823273568), StringTable.Lookup(-823295367));
        AddOctalEntry(StringTable.Lookup(-823274406), StringTable.Lookup(-823288667));
        AddOctalEntry(StringTable.Lookup(-823274420), StringTable.Lookup(-823289551));
        AddOctalEntry(StringTable.Lookup(-823274426), StringTable.Lookup(-823289607));
        AddOctalEntry(StringTable.Lookup(-823274376), StringTable.Lookup(-823290498));
        AddOctalEntry(StringTable.Lookup(-823274382), StringTable.Lookup(-823288113));
        AddOctalEntry(StringTable.Lookup(-823274396), StringTable.Lookup(-823289718));
        AddOctalEntry(StringTable.Lookup(-823274466), StringTable.Lookup(-823288521));
        AddOctalEntry(StringTable.Lookup(-823274480), StringTable.Lookup(-823288572));
        AddOctalEntry(StringTable.Lookup(-823274486), StringTable.Lookup(-823288383));
        AddOctalEntry(StringTable.Lookup(-823274436), StringTable.Lookup(-823288508));
        AddOctalEntry(StringTable.Lookup(-823274442), StringTable.Lookup(-823333780));
        AddOctalEntry(StringTable.Lookup(-823274456), StringTable.Lookup(-823341270));
        AddOctalEntry(StringTable.Lookup(-823274462), StringTable.Lookup(-823288478));
        AddOctalEntry(StringTable.Lookup(-823274284), StringTable.Lookup(-823288105));
        AddOctalEntry(StringTable.Lookup(-823274290), StringTable.Lookup(-823288814));
        AddOctalEntry(StringTable.Lookup(-823274304), StringTable.Lookup(-823289836));
        AddOctalEntry(StringTable.Lookup(-823274246), StringTable.Lookup(-823288427));
        AddOctalEntry(StringTable.Lookup(-823274260), StringTable.Lookup(-823341990));
        AddOctalEntry(StringTable.Lookup(-823274266), StringTable.Lookup(-823341965));
        AddOctalEntry(StringTable.Lookup(-823274344), StringTable.Lookup(-823342009));
        AddOctalEntry(StringTable.Lookup(-823274350), StringTable.Lookup(-823342022));
        AddOctalEntry(StringTable.Lookup(-823274364), StringTable.Lookup(-823342069));
        AddOctalEntry(StringTable.Lookup(-823274306), StringTable.Lookup(-823342052));
        AddOctalEntry(StringTable.Lookup(-823274320), StringTable.Lookup(-823288537));
        AddOctalEntry(StringTable.Lookup(-823274326), StringTable.Lookup(-823288097));
        AddOctalEntry(StringTable.Lookup(-823274148), StringTable.Lookup(-823295380));
        AddOctalEntry(StringTable.Lookup(-823274154), StringTable.Lookup(-823288281));
        AddOctalEntry(StringTable.Lookup(-823274168), StringTable.Lookup(-823289408));
        AddOctalEntry(StringTable.Lookup(-823274174), StringTable.Lookup(-823288610));
        AddOctalEntry(StringTable.Lookup(-823274124), StringTable.Lookup(-823288597));
        AddOctalEntry(StringTable.Lookup(-823274130), StringTable.Lookup(-823288673));
        AddOctalEntry(StringTable.Lookup(-823274144), StringTable.Lookup(-823288496));
        AddOctalEntry(StringTable.Lookup(-823274214), StringTable.Lookup(-823333755));
        AddOctalEntry(StringTable.Lookup(-823274228), StringTable.Lookup(-823289463));
        AddOctalEntry(StringTable.Lookup(-823274234), StringTable.Lookup(-823288273));
        AddOctalEntry(StringTable.Lookup(-823274184), StringTable.Lookup(-823288641));
        AddOctalEntry(StringTable.Lookup(-823274190), StringTable.Lookup(-823333909));
        AddOctalEntry(StringTable.Lookup(-823274204), StringTable.Lookup(-823288653));
        AddOctalEntry(StringTable.Lookup(-823274018), StringTable.Lookup(-823288265));
        AddOctalEntry(StringTable.Lookup(-823274032), StringTable.Lookup(-823287997));
        AddOctalEntry(StringTable.Lookup(-823274038), StringTable.Lookup(-823288257));
        AddOctalEntry(StringTable.Lookup(-823273988), StringTable.Lookup(-823288313));
        AddOctalEntry(StringTable.Lookup(-823273994), StringTable.Lookup(-823288305));
        AddOctalEntry(StringTable.Lookup(-823274008), StringTable.Lookup(-823288297));
        AddOctalEntry(StringTable.Lookup(-823274014), StringTable.Lookup(-823289370));
        AddOctalEntry(StringTable.Lookup(-823274092), StringTable.Lookup(-823288289));
        AddOctalEntry(StringTable.Lookup(-823274098), StringTable.Lookup(-823288481));
    }
    protected void AddOctalEntry(string a, string b) {
        // Convert.ToInt32 with base 8 accepts only the digits 0 to 7. For example, "101" gives 65
        // and "377" gives 255, and a digit such as 8 throws FormatException.
        int code = System.Convert.ToInt32(a, 8);
        // Stores through the indexer, so a later entry with the same code replaces the earlier
        // one.
        this[code] = b;
    }
}
