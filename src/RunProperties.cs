/*
 * Holds the formatting of a text run as typed properties over a layered PropertyBag. Every getter
 * and setter goes through the private Get and Set, keyed by a RunProperty value. Layers are pushed
 * with the IStateHolder overload of Property: a shared default layer in the constructor, and later
 * layers from another RunProperties, a defaults object or a container binding. GetFont and
 * GetFontStyle combine several properties into one result.
 */
using System;
using System.Drawing;
using Aspose.Xps;

internal sealed class RunProperties
{
    /// <summary>
    /// Every accessor reads and writes this bag. The three Property overloads add a layer, set a
    /// value or get a value.
    /// </summary>
    private PropertyBag holder = new PropertyBag();
    public  RunProperties() { 
        // The static defaultSettings is initialised before any instance constructor runs, so this
        // layer is set here. One layer object is shared by all instances.
        holder.Property(defaultSettings);
    }

    private static IStateHolder defaultSettings = new PropertyBagLayer((IPropertyBag)RunPropertyDefaults.GetInstance());
    public void CopyFrom(RunProperties lower)
    {
        // The new layer wraps the other instance's bag object.
        holder.Property(new PropertyBagLayer((IPropertyBag)lower.holder));
    }

    /// <summary>
    /// Only the four script slots are accepted; any other value throws ArgumentOutOfRangeException
    /// naming the parameter.
    /// </summary>
    public ContentHandlerBase GetFont(ScriptFontSlot font)
    {
        switch (font)
        {
            case ScriptFontSlot.LatinFont:
                return GetLatinFont();
            case ScriptFontSlot.EastAsianFont:
                return GetEastAsianFont();
            case ScriptFontSlot.SymbolFont:
                return GetSymbolFont();
            case ScriptFontSlot.ComplexScriptFont:
                return GetComplexScriptFont();
            default:
                throw new ArgumentOutOfRangeException("font");
        }
    }

    internal System.Drawing.FontStyle GetFontStyle() { 
        // Starts at Regular and ORs in one flag per property that is set. Bold with any underline
        // style other than None gives Bold | Underline, and a strikethrough other than No adds
        // Strikeout.
        System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
        if (GetBold())
            fontStyle |= System.Drawing.FontStyle.Bold;
        if (GetUnderline() != UnderlineStyle.None)
            fontStyle |= System.Drawing.FontStyle.Underline;
        if (GetItalics())
            fontStyle |= System.Drawing.FontStyle.Italic;
        if (GetStrikethrough() != EmphasisLevel.No)
            fontStyle |= System.Drawing.FontStyle.Strikeout;
        return fontStyle;
    }
    internal void SetStore(RunPropertyDefaults settings)
    {
        // The defaults object is cast to IPropertyBag and wrapped as a further layer.
        holder.Property(new PropertyBagLayer((IPropertyBag)settings));      
    }

    internal void SetBinding(RunContainer container, ContainerRunProperties value)
    {
        // The binding exposes the container's property values as a layer.
        holder.Property(new ValueBinding(container, value));
    }

    private void Set(RunProperty prop, object value)
    {
        holder.Property(prop, value);
    }

    private object Get(RunProperty prop)
    {
        // Value-type getters unbox this result directly, so it must be a boxed value of exactly
        // that type. Null throws NullReferenceException and any other type throws
        // InvalidCastException.
        return holder.Property(prop);
    }

    /// <summary>
    /// Each accessor pair below reads and writes the one RunProperty key of its name;
    /// reference-type getters return null whenever Get does.
    /// </summary>
    public string GetAlternativeLanguage()
    {
        return (string)Get(RunProperty.AlternativeLanguage);
    }
    public void SetAlternativeLanguage(string value)
    {
        Set(RunProperty.AlternativeLanguage, value);
    }

    public bool GetBold()
    {
        return (bool)Get(RunProperty.Bold);
    }
    public void SetBold(bool value)
    {
        Set(RunProperty.Bold, value);
    }

    public FixedDecimal GetBaseline()
    {
        return (FixedDecimal)Get(RunProperty.Baseline);
    }
    public void SetBaseline(FixedDecimal value)
    {
        Set(RunProperty.Baseline, value);
    }

    public string GetBookmarkLinkTarget()
    {
        return (string)Get(RunProperty.BookmarkLinkTarget);
    }
    public void SetBookmarkLinkTarget(string value)
    {
        Set(RunProperty.BookmarkLinkTarget, value);
    }

    public CapitalizationStyle GetCapitalization()
    {
        return (CapitalizationStyle)Get(RunProperty.Capitalization);
    }
    public void SetCapitalization(CapitalizationStyle value)
    {
        Set(RunProperty.Capitalization, value);
    }

    public bool GetIsDirty()
    {
        return (bool)Get(RunProperty.IsDirty);
    }
    public void SetIsDirty(bool value)
    {
        Set(RunProperty.IsDirty, value);
    }

    public bool GetHasSpellingError()
    {
        return (bool)Get(RunProperty.HasSpellingError);
    }
    public void SetHasSpellingError(bool value)
    {
        Set(RunProperty.HasSpellingError, value);
    }

    public bool GetItalics()
    {
        return (bool)Get(RunProperty.Italics);
    }
    public void SetItalics(bool value)
    {
        Set(RunProperty.Italics, value);
    }

    public PointLength GetKerning()
    {
        return (PointLength)Get(RunProperty.Kerning);
    }
    public void SetKerning(PointLength value)
    {
        Set(RunProperty.Kerning, value);
    }

    public bool GetKumimoji()
    {
        return (bool)Get(RunProperty.Kumimoji);
    }
    public void SetKumimoji(bool value)
    {
        Set(RunProperty.Kumimoji, value);
    }

    public string GetLanguage()
    {
        return (string)Get(RunProperty.Language);
    }
    public void SetLanguage(string value)
    {
        Set(RunProperty.Language, value);
    }

    public bool GetNoProofing()
    {
        return (bool)Get(RunProperty.NoProofing);
    }
    public void SetNoProofing(bool value)
    {
        Set(RunProperty.NoProofing, value);
    }

    public bool GetNormalizeHeights()
    {
        return (bool)Get(RunProperty.NormalizeHeights);
    }
    public void SetNormalizeHeights(bool value)
    {
        Set(RunProperty.NormalizeHeights, value);
    }

    public bool GetSmartTagsClean()
    {
        return (bool)Get(RunProperty.SmartTagsClean);
    }
    public void SetSmartTagsClean(bool value)
    {
        Set(RunProperty.SmartTagsClean, value);
    }

    public int GetSmartTagId()
    {
        return (int)Get(RunProperty.SmartTagID);
    }
    public void SetSmartTagId(int value)
    {
        Set(RunProperty.SmartTagID, value);
    }

    public PointLength GetSpacing()
    {
        return (PointLength)Get(RunProperty.Spacing);
    }
    public void SetSpacing(PointLength value)
    {
        Set(RunProperty.Spacing, value);
    }

    public EmphasisLevel GetStrikethrough()
    {
        return (EmphasisLevel)Get(RunProperty.Strikethrough);
    }
    public void SetStrikethrough(EmphasisLevel value)
    {
        Set(RunProperty.Strikethrough, value);
    }

    public PointLength GetFontSize()
    {
        return (PointLength)Get(RunProperty.FontSize);
    }
    public void SetFontSize(PointLength value)
    {
        Set(RunProperty.FontSize, value);
    }

    public UnderlineStyle GetUnderline()
    {
        return (UnderlineStyle)Get(RunProperty.Underline);
    }
    public void SetUnderline(UnderlineStyle value)
    {
        Set(RunProperty.Underline, value);
    }

    public RenderNodeBase GetFill()
    {
        return (RenderNodeBase)Get(RunProperty.Fill);
    }
    public void SetFill(RenderNodeBase value)
    {
        Set(RunProperty.Fill, value);
    }

    public RunOutline GetOutline()
    {
        return (RunOutline)Get(RunProperty.Outline);
    }
    public void SetOutline(RunOutline value)
    {
        Set(RunProperty.Outline, value);
    }

    public IRenderTarget GetHighlightColor()
    {
        return (IRenderTarget)Get(RunProperty.HighlightColor);
    }
    public void SetHighlightColor(IRenderTarget value)
    {
        Set(RunProperty.HighlightColor, value);
    }

    /// <summary>
    /// The four font getters below are the ones GetFont returns, each cast to its own slot type.
    /// </summary>
    public RecordDefaults GetLatinFont()
    {
        return (RecordDefaults)Get(RunProperty.LatinFont);
    }
    public void SetLatinFont(RecordDefaults value)
    {
        Set(RunProperty.LatinFont, value);
    }

    public EmptyHandler GetEastAsianFont()
    {
        return (EmptyHandler)Get(RunProperty.EastAsianFont);
    }
    public void SetEastAsianFont(EmptyHandler value)
    {
        Set(RunProperty.EastAsianFont, value);
    }

    public RunSymbolFont GetSymbolFont()
    {
        return (RunSymbolFont)Get(RunProperty.SymbolFont);
    }
    public void SetSymbolFont(RunSymbolFont value)
    {
        Set(RunProperty.SymbolFont, value);
    }

    public ComplexScriptRunFont GetComplexScriptFont()
    {
        return (ComplexScriptRunFont)Get(RunProperty.ComplexScriptFont);
    }
    public void SetComplexScriptFont(ComplexScriptRunFont value)
    {
        Set(RunProperty.ComplexScriptFont, value);
    }

    /// <summary>
    /// Adapts a container binding to IStateHolder so that SetBinding can add it as a layer.
    /// </summary>
    internal sealed class ValueBinding : IStateHolder
    {
        private readonly RunContainer container;
        private readonly ContainerRunProperties value;
        public ValueBinding(RunContainer container, ContainerRunProperties value)
        {
            this.container = container;
            this.value = value;
        }

        /// <summary>
        /// The values bound for the container's runs.
        /// </summary>
        public IPropertyBag GetStorage()
        {
            return value;
        }
    }

}
