/// <summary>
/// Four static accessors, each returning one fixed StringTable entry looked up by its own integer
/// key; instances hold no state.
/// </summary>
internal sealed class LocaleStrings {
    internal LocaleStrings() {}

	public static string GetLabelFirst() {
	    return StringTable.kup(-823271482);
	}

	public static string GetLabelSecond() {
		return StringTable.kup(-823271432);
	}

	public static string GetLabelThird() {
		return StringTable.kup(-823271438);
	}

	public static string GetLabelFourth() {
		return StringTable.kup(-823271452);
	}
}
