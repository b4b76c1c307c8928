/// <summary>
/// Builds a single shared two-way table between name keys fetched from StringTable and single
/// character code points, and serves it through the ITextSplitter members. The static constructor
/// creates the one instance, and the private constructor fills it with Register calls, each pairing
/// a looked-up key with a one-element id array. The overloads taking a char read the names stored
/// for that character through GetNames and GetPrimaryName. The overloads taking a string read the
/// ids stored for a name through GetIds and GetPrimaryId and narrow them to char. None of these
/// members calls Register, so callers only need GetInstance before using them.
/// </summary>
internal sealed class SymbolTable : KeyLookupBase, ITextSplitter
{
    /// <summary>
    /// Holds the only instance ever created. It is assigned once in the static constructor and
    /// never reassigned, so every caller of GetInstance shares the same table.
    /// </summary>
    static SymbolTable instance;

    /// <summary>
    /// The runtime runs a static constructor once, before the first access to the type's static
    /// members. The whole table is therefore built in one go on first use of GetInstance, and no
    /// locking is needed around that first call.
    /// </summary>
    static SymbolTable()
    {
        instance = new SymbolTable();
    }

    /// <summary>
    /// Private, so the static constructor is the only place a SymbolTable is created. All data
    /// comes from the Register calls below, run in source order. Every call passes an array of
    /// exactly one id, so each registration links one key to one code point. The order of the calls
    /// is the order in which entries reach KeyLookupBase.
    /// </summary>
    private SymbolTable()
    {
        // The same StringTable key is used here and for U+00A0 below. That key is the one name in
        // this constructor registered with two different code points. Which of them GetIds lists
        // first, and which GetPrimaryId returns, depends on how Register in KeyLookupBase treats a
        // repeated key.
        Register(StringTable.Lookup(-823333755), new int[] { '\x0020' });

        // 0xA0: Non-breaking space
        Register(StringTable.Lookup(-823333755), new int[] { '\x00A0' });

        // From here the code points mostly run from U+2701 upward, one per line, each under its
        // own StringTable key. Some slots hold a code point from another range instead, such as
        // U+260E on the next lines.
        Register(StringTable.Lookup(-823265560), new int[] { '\x2701' });
        Register(StringTable.Lookup(-823265565), new int[] { '\x2702' });
        Register(StringTable.Lookup(-823265638), new int[] { '\x2703' });
        Register(StringTable.Lookup(-823265649), new int[] { '\x2704' });
        Register(StringTable.Lookup(-823265658), new int[] { '\x260E' });
        Register(StringTable.Lookup(-823265607), new int[] { '\x2706' });
        Register(StringTable.Lookup(-823265616), new int[] { '\x2707' });
        Register(StringTable.Lookup(-823265627), new int[] { '\x2708' });
        Register(StringTable.Lookup(-823265442), new int[] { '\x2709' });
        Register(StringTable.Lookup(-823265453), new int[] { '\x261B' });
        Register(StringTable.Lookup(-823265467), new int[] { '\x261E' });
        Register(StringTable.Lookup(-823265409), new int[] { '\x270C' });
        Register(StringTable.Lookup(-823265423), new int[] { '\x270D' });
        Register(StringTable.Lookup(-823265429), new int[] { '\x270E' });
        Register(StringTable.Lookup(-823265507), new int[] { '\x270F' });
        Register(StringTable.Lookup(-823265513), new int[] { '\x2710' });
        Register(StringTable.Lookup(-823265528), new int[] { '\x2711' });
        Register(StringTable.Lookup(-823265534), new int[] { '\x2712' });
        Register(StringTable.Lookup(-823265484), new int[] { '\x2713' });
        Register(StringTable.Lookup(-823265490), new int[] { '\x2714' });
        Register(StringTable.Lookup(-823265504), new int[] { '\x2715' });
        Register(StringTable.Lookup(-823265318), new int[] { '\x2716' });
        Register(StringTable.Lookup(-823265332), new int[] { '\x2717' });
        Register(StringTable.Lookup(-823265338), new int[] { '\x2718' });
        Register(StringTable.Lookup(-823265288), new int[] { '\x2719' });
        Register(StringTable.Lookup(-823265294), new int[] { '\x271A' });
        Register(StringTable.Lookup(-823265308), new int[] { '\x271B' });
        Register(StringTable.Lookup(-823265378), new int[] { '\x271C' });
        Register(StringTable.Lookup(-823265392), new int[] { '\x271D' });
        Register(StringTable.Lookup(-823265397), new int[] { '\x271E' });
        Register(StringTable.Lookup(-823265406), new int[] { '\x271F' });
        Register(StringTable.Lookup(-823265355), new int[] { '\x2720' });
        Register(StringTable.Lookup(-823265364), new int[] { '\x2721' });
        Register(StringTable.Lookup(-823265370), new int[] { '\x2722' });
        Register(StringTable.Lookup(-823266216), new int[] { '\x2723' });
        Register(StringTable.Lookup(-823266222), new int[] { '\x2724' });
        Register(StringTable.Lookup(-823266236), new int[] { '\x2725' });
        Register(StringTable.Lookup(-823266178), new int[] { '\x2726' });
        Register(StringTable.Lookup(-823266192), new int[] { '\x2727' });
        // U+2605 sits between U+2727 and U+2729, so U+2728 is not registered by this constructor.
        Register(StringTable.Lookup(-823266198), new int[] { '\x2605' });
        Register(StringTable.Lookup(-823266276), new int[] { '\x2729' });
        Register(StringTable.Lookup(-823266282), new int[] { '\x272A' });
        Register(StringTable.Lookup(-823266296), new int[] { '\x272B' });
        Register(StringTable.Lookup(-823266302), new int[] { '\x272C' });
        Register(StringTable.Lookup(-823266252), new int[] { '\x272D' });
        Register(StringTable.Lookup(-823266258), new int[] { '\x272E' });
        Register(StringTable.Lookup(-823266272), new int[] { '\x272F' });
        Register(StringTable.Lookup(-823266086), new int[] { '\x2730' });
        Register(StringTable.Lookup(-823266100), new int[] { '\x2731' });
        Register(StringTable.Lookup(-823266106), new int[] { '\x2732' });
        Register(StringTable.Lookup(-823266056), new int[] { '\x2733' });
        Register(StringTable.Lookup(-823266062), new int[] { '\x2734' });
        Register(StringTable.Lookup(-823266076), new int[] { '\x2735' });
        Register(StringTable.Lookup(-823266146), new int[] { '\x2736' });
        Register(StringTable.Lookup(-823266160), new int[] { '\x2737' });
        Register(StringTable.Lookup(-823266166), new int[] { '\x2738' });
        Register(StringTable.Lookup(-823266116), new int[] { '\x2739' });
        Register(StringTable.Lookup(-823266122), new int[] { '\x273A' });
        Register(StringTable.Lookup(-823266136), new int[] { '\x273B' });
        Register(StringTable.Lookup(-823266142), new int[] { '\x273C' });
        Register(StringTable.Lookup(-823265964), new int[] { '\x273D' });
        Register(StringTable.Lookup(-823265970), new int[] { '\x273E' });
        Register(StringTable.Lookup(-823265984), new int[] { '\x273F' });
        Register(StringTable.Lookup(-823265926), new int[] { '\x2740' });
        Register(StringTable.Lookup(-823265940), new int[] { '\x2741' });
        Register(StringTable.Lookup(-823265946), new int[] { '\x2742' });
        Register(StringTable.Lookup(-823266024), new int[] { '\x2743' });
        Register(StringTable.Lookup(-823266030), new int[] { '\x2744' });
        Register(StringTable.Lookup(-823266044), new int[] { '\x2745' });
        Register(StringTable.Lookup(-823265986), new int[] { '\x2746' });
        Register(StringTable.Lookup(-823266000), new int[] { '\x2747' });
        Register(StringTable.Lookup(-823266006), new int[] { '\x2748' });
        Register(StringTable.Lookup(-823265828), new int[] { '\x2749' });
        Register(StringTable.Lookup(-823265834), new int[] { '\x274A' });
        Register(StringTable.Lookup(-823265848), new int[] { '\x274B' });
        Register(StringTable.Lookup(-823265854), new int[] { '\x25CF' });
        Register(StringTable.Lookup(-823265804), new int[] { '\x274D' });
        Register(StringTable.Lookup(-823265810), new int[] { '\x25A0' });
        Register(StringTable.Lookup(-823265824), new int[] { '\x274F' });
        Register(StringTable.Lookup(-823265894), new int[] { '\x2750' });
        Register(StringTable.Lookup(-823265905), new int[] { '\x2751' });
        Register(StringTable.Lookup(-823265919), new int[] { '\x2752' });
        Register(StringTable.Lookup(-823265862), new int[] { '\x25B2' });
        Register(StringTable.Lookup(-823265876), new int[] { '\x25BC' });
        Register(StringTable.Lookup(-823265882), new int[] { '\x25C6' });
        Register(StringTable.Lookup(-823264680), new int[] { '\x2756' });
        Register(StringTable.Lookup(-823264686), new int[] { '\x25D7' });
        Register(StringTable.Lookup(-823264700), new int[] { '\x2758' });
        Register(StringTable.Lookup(-823264642), new int[] { '\x2759' });
        Register(StringTable.Lookup(-823264656), new int[] { '\x275A' });
        Register(StringTable.Lookup(-823264662), new int[] { '\x275B' });
        Register(StringTable.Lookup(-823264740), new int[] { '\x275C' });
        Register(StringTable.Lookup(-823264746), new int[] { '\x275D' });
        Register(StringTable.Lookup(-823264760), new int[] { '\x275E' });
        Register(StringTable.Lookup(-823319574), new int[] { '\x2768' });
        Register(StringTable.Lookup(-823319652), new int[] { '\x2769' });
        Register(StringTable.Lookup(-823319658), new int[] { '\x276A' });
        Register(StringTable.Lookup(-823319672), new int[] { '\x276B' });
        Register(StringTable.Lookup(-823319678), new int[] { '\x276C' });
        Register(StringTable.Lookup(-823319628), new int[] { '\x276D' });
        Register(StringTable.Lookup(-823319634), new int[] { '\x276E' });
        Register(StringTable.Lookup(-823319645), new int[] { '\x276F' });
        Register(StringTable.Lookup(-823320491), new int[] { '\x2770' });
        Register(StringTable.Lookup(-823320498), new int[] { '\x2771' });
        Register(StringTable.Lookup(-823320512), new int[] { '\x2772' });
        Register(StringTable.Lookup(-823320454), new int[] { '\x2773' });
        Register(StringTable.Lookup(-823320468), new int[] { '\x2774' });
        Register(StringTable.Lookup(-823320474), new int[] { '\x2775' });
        // U+2761 to U+2767 follow the U+2775 block, so registration order here is not numeric
        // order.
        Register(StringTable.Lookup(-823264707), new int[] { '\x2761' });
        Register(StringTable.Lookup(-823264714), new int[] { '\x2762' });
        Register(StringTable.Lookup(-823264725), new int[] { '\x2763' });
        Register(StringTable.Lookup(-823264548), new int[] { '\x2764' });
        Register(StringTable.Lookup(-823264559), new int[] { '\x2765' });
        Register(StringTable.Lookup(-823264566), new int[] { '\x2766' });
        Register(StringTable.Lookup(-823264513), new int[] { '\x2767' });
        // Four code points from the U+26xx range are registered here, in the order U+2663, U+2666,
        // U+2665, U+2660.
        Register(StringTable.Lookup(-823264528), new int[] { '\x2663' });
        Register(StringTable.Lookup(-823264539), new int[] { '\x2666' });
        Register(StringTable.Lookup(-823264610), new int[] { '\x2665' });
        Register(StringTable.Lookup(-823264621), new int[] { '\x2660' });
        // U+2460 to U+2469 are ten consecutive code points, each under its own key. The next run
        // begins again at U+2776.
        Register(StringTable.Lookup(-823264636), new int[] { '\x2460' });
        Register(StringTable.Lookup(-823264583), new int[] { '\x2461' });
        Register(StringTable.Lookup(-823264590), new int[] { '\x2462' });
        Register(StringTable.Lookup(-823264601), new int[] { '\x2463' });
        Register(StringTable.Lookup(-823264424), new int[] { '\x2464' });
        Register(StringTable.Lookup(-823264435), new int[] { '\x2465' });
        Register(StringTable.Lookup(-823264442), new int[] { '\x2466' });
        Register(StringTable.Lookup(-823264389), new int[] { '\x2467' });
        Register(StringTable.Lookup(-823264404), new int[] { '\x2468' });
        Register(StringTable.Lookup(-823264415), new int[] { '\x2469' });
        Register(StringTable.Lookup(-823264486), new int[] { '\x2776' });
        Register(StringTable.Lookup(-823264497), new int[] { '\x2777' });
        Register(StringTable.Lookup(-823264512), new int[] { '\x2778' });
        Register(StringTable.Lookup(-823264459), new int[] { '\x2779' });
        Register(StringTable.Lookup(-823264466), new int[] { '\x277A' });
        Register(StringTable.Lookup(-823264477), new int[] { '\x277B' });
        Register(StringTable.Lookup(-823264300), new int[] { '\x277C' });
        Register(StringTable.Lookup(-823264311), new int[] { '\x277D' });
        Register(StringTable.Lookup(-823264318), new int[] { '\x277E' });
        Register(StringTable.Lookup(-823264265), new int[] { '\x277F' });
        Register(StringTable.Lookup(-823264280), new int[] { '\x2780' });
        Register(StringTable.Lookup(-823264355), new int[] { '\x2781' });
        Register(StringTable.Lookup(-823264362), new int[] { '\x2782' });
        Register(StringTable.Lookup(-823264373), new int[] { '\x2783' });
        Register(StringTable.Lookup(-823264324), new int[] { '\x2784' });
        Register(StringTable.Lookup(-823264335), new int[] { '\x2785' });
        Register(StringTable.Lookup(-823264342), new int[] { '\x2786' });
        Register(StringTable.Lookup(-823265185), new int[] { '\x2787' });
        Register(StringTable.Lookup(-823265200), new int[] { '\x2788' });
        Register(StringTable.Lookup(-823265211), new int[] { '\x2789' });
        Register(StringTable.Lookup(-823265154), new int[] { '\x278A' });
        Register(StringTable.Lookup(-823265165), new int[] { '\x278B' });
        Register(StringTable.Lookup(-823265180), new int[] { '\x278C' });
        Register(StringTable.Lookup(-823265255), new int[] { '\x278D' });
        Register(StringTable.Lookup(-823265262), new int[] { '\x278E' });
        Register(StringTable.Lookup(-823265273), new int[] { '\x278F' });
        Register(StringTable.Lookup(-823265224), new int[] { '\x2790' });
        Register(StringTable.Lookup(-823265235), new int[] { '\x2791' });
        Register(StringTable.Lookup(-823265242), new int[] { '\x2792' });
        Register(StringTable.Lookup(-823265061), new int[] { '\x2793' });
        Register(StringTable.Lookup(-823265076), new int[] { '\x2794' });
        // U+2192, U+2194 and U+2195 take the places between U+2794 and U+2798. U+2795 to U+2797
        // are not registered.
        Register(StringTable.Lookup(-823265087), new int[] { '\x2192' });
        Register(StringTable.Lookup(-823265030), new int[] { '\x2194' });
        Register(StringTable.Lookup(-823265041), new int[] { '\x2195' });
        Register(StringTable.Lookup(-823265056), new int[] { '\x2798' });
        Register(StringTable.Lookup(-823265131), new int[] { '\x2799' });
        Register(StringTable.Lookup(-823265138), new int[] { '\x279A' });
        Register(StringTable.Lookup(-823265149), new int[] { '\x279B' });
        Register(StringTable.Lookup(-823265100), new int[] { '\x279C' });
        Register(StringTable.Lookup(-823265111), new int[] { '\x279D' });
        Register(StringTable.Lookup(-823265118), new int[] { '\x279E' });
        Register(StringTable.Lookup(-823264937), new int[] { '\x279F' });
        Register(StringTable.Lookup(-823264952), new int[] { '\x27A0' });
        Register(StringTable.Lookup(-823264899), new int[] { '\x27A1' });
        Register(StringTable.Lookup(-823264906), new int[] { '\x27A2' });
        Register(StringTable.Lookup(-823264917), new int[] { '\x27A3' });
        Register(StringTable.Lookup(-823264996), new int[] { '\x27A4' });
        Register(StringTable.Lookup(-823265007), new int[] { '\x27A5' });
        Register(StringTable.Lookup(-823265014), new int[] { '\x27A6' });
        Register(StringTable.Lookup(-823264961), new int[] { '\x27A7' });
        Register(StringTable.Lookup(-823264976), new int[] { '\x27A8' });
        Register(StringTable.Lookup(-823264987), new int[] { '\x27A9' });
        Register(StringTable.Lookup(-823264802), new int[] { '\x27AA' });
        Register(StringTable.Lookup(-823264813), new int[] { '\x27AB' });
        Register(StringTable.Lookup(-823264828), new int[] { '\x27AC' });
        Register(StringTable.Lookup(-823264775), new int[] { '\x27AD' });
        Register(StringTable.Lookup(-823264782), new int[] { '\x27AE' });
        Register(StringTable.Lookup(-823264793), new int[] { '\x27AF' });
        // U+27AF is followed directly by U+27B1, so U+27B0 has no entry in this table.
        Register(StringTable.Lookup(-823264872), new int[] { '\x27B1' });
        Register(StringTable.Lookup(-823264883), new int[] { '\x27B2' });
        Register(StringTable.Lookup(-823264890), new int[] { '\x27B3' });
        Register(StringTable.Lookup(-823264837), new int[] { '\x27B4' });
        Register(StringTable.Lookup(-823264852), new int[] { '\x27B5' });
        Register(StringTable.Lookup(-823264863), new int[] { '\x27B6' });
        Register(StringTable.Lookup(-823263654), new int[] { '\x27B7' });
        Register(StringTable.Lookup(-823263665), new int[] { '\x27B8' });
        Register(StringTable.Lookup(-823263680), new int[] { '\x27B9' });
        Register(StringTable.Lookup(-823263627), new int[] { '\x27BA' });
        Register(StringTable.Lookup(-823263634), new int[] { '\x27BB' });
        Register(StringTable.Lookup(-823263645), new int[] { '\x27BC' });
        Register(StringTable.Lookup(-823263724), new int[] { '\x27BD' });
        // The last registration is U+27BE. Every code point stored in this constructor is below
        // U+10000, so the (char) casts in the string overloads keep the full value of every id
        // registered here.
        Register(StringTable.Lookup(-823263735), new int[] { '\x27BE' });
    }

    /// <summary>
    /// Returns the instance built by the static constructor. By the time this body runs, the table
    /// is already filled.
    /// </summary>
    public static SymbolTable GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Counts the names GetNames returns for the character. That count is the exclusive upper bound
    /// for charIndex in Split(char, int).
    /// </summary>
    public int GetSourceLength(char sourceChar)
    {
        return GetNames(sourceChar).Length;
    }

    /// <summary>
    /// Indexes the names for sourceChar directly, so charIndex must lie from 0 to
    /// GetSourceLength(sourceChar) - 1. An index outside that range fails in the indexer rather
    /// than returning a default.
    /// </summary>
    public string Split(char sourceChar, int charIndex)
    {
        return GetNames(sourceChar)[charIndex];
    }

    /// <summary>
    /// Returns the single primary name for the character, not the whole list that GetSourceLength
    /// and Split walk.
    /// </summary>
    public string GetReplacement(char sourceChar)
    {
        return GetPrimaryName(sourceChar);
    }

    /// <summary>
    /// Picks one id registered for the name and narrows it to char. In C#'s default unchecked
    /// context, an int above U+FFFF would keep only its low 16 bits. As with the char overload,
    /// charIndex must be below GetSourceLength(sourceString).
    /// </summary>
    public char Split(string sourceString, int charIndex)
    {
        return (char)GetIds(sourceString)[charIndex];
    }

    public int GetSourceLength(string sourceString)
    {
        return GetIds(sourceString).Length;
    }

    /// <summary>
    /// Narrows the name's primary id to char. This is the reverse of GetReplacement(char), which
    /// goes from a code point to its primary name.
    /// </summary>
    public char GetReplacement(string sourceStr)
    {
        return (char)GetPrimaryId(sourceStr);
    }
}
