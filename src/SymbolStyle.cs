using System.Collections.Generic;

/// <summary>
/// Metrics of a Type 1 font read from its metrics file: the names and global values, the width
/// and box of each named glyph and the kerning between pairs of glyphs.
/// </summary>
internal sealed class SymbolStyle : IMetricsProvider
{
    private readonly Dictionary<NamedToken, double> widths = new Dictionary<NamedToken, double>();
    private readonly Dictionary<NamedToken, BoundsBox> boxes = new Dictionary<NamedToken, BoundsBox>();
    private readonly List<NamedToken> order = new List<NamedToken>();
    private readonly Dictionary<NamedToken, Dictionary<NamedToken, double>> kerning = new Dictionary<NamedToken, Dictionary<NamedToken, double>>();
    private string firstText;
    private string secondText;
    private string thirdText;
    private double firstValue;
    private double secondValue;
    private double thirdValue;
    private double fourthValue;
    private double fifthValue;
    private double eighthValue;
    private double ninthValue;
    private bool flag;
    private BoundsBox bounds;

    public double SixthValue;

    public double SeventhValue;

    /// <summary>
    /// The font name.
    /// </summary>
    public string GetFirstText()
    {
        return firstText;
    }

    public void SetFirstText(string value)
    {
        firstText = value;
    }

    /// <summary>
    /// The full name.
    /// </summary>
    public string GetSecondText()
    {
        return secondText;
    }

    public void SetSecondText(string value)
    {
        secondText = value;
    }

    /// <summary>
    /// The family name.
    /// </summary>
    public string GetThirdText()
    {
        return thirdText;
    }

    public void SetThirdText(string value)
    {
        thirdText = value;
    }

    public void SetFirstValue(double value)
    {
        firstValue = value;
    }

    public void SetSecondValue(double value)
    {
        secondValue = value;
    }

    public void SetThirdValue(double value)
    {
        thirdValue = value;
    }

    public void SetFourthValue(double value)
    {
        fourthValue = value;
    }

    public void SetFifthValue(double value)
    {
        fifthValue = value;
    }

    public void SetEighthValue(double value)
    {
        eighthValue = value;
    }

    public void SetNinthValue(double value)
    {
        ninthValue = value;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }

    public void SetBounds(BoundsBox value)
    {
        bounds = value;
    }

    /// <summary>
    /// Records a glyph; a name given again replaces the width and box but keeps its first place.
    /// The box may be null.
    /// </summary>
    public void AddGlyph(NamedToken name, double width, BoundsBox box)
    {
        if (!widths.ContainsKey(name))
        {
            order.Add(name);
        }
        widths[name] = width;
        boxes[name] = box;
    }

    /// <summary>
    /// Records the kerning amount between two glyphs; a pair given again takes the new amount.
    /// </summary>
    public void AddKerning(NamedToken first, NamedToken second, double amount)
    {
        Dictionary<NamedToken, double> pairs;
        if (!kerning.TryGetValue(first, out pairs))
        {
            pairs = new Dictionary<NamedToken, double>();
            kerning[first] = pairs;
        }
        pairs[second] = amount;
    }

    public bool HasGlyph(NamedToken name)
    {
        return name.GetName() != null && widths.ContainsKey(name);
    }

    /// <summary>
    /// The width of the glyph in thousandths of the font size.
    /// </summary>
    public double GetWidth(NamedToken name)
    {
        return widths[name];
    }

    /// <summary>
    /// The kerning amount between two glyphs, 0 for a pair the metrics do not list.
    /// </summary>
    public double GetKerning(NamedToken first, NamedToken second)
    {
        Dictionary<NamedToken, double> pairs;
        double amount;
        if (first.GetName() != null && second.GetName() != null && kerning.TryGetValue(first, out pairs) && pairs.TryGetValue(second, out amount))
        {
            return amount;
        }
        return 0d;
    }

    /// <summary>
    /// The glyphs in the order the metrics listed them.
    /// </summary>
    public List<NamedToken> GetGlyphNames()
    {
        return order;
    }
}
