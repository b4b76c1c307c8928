/*
 * Base for font resources: it holds the requested style, the font's metrics and its kind, and
 * derives names, flags and sizes from them. Create picks the concrete subclass by kind. The metric
 * getters scale raw values to a 1000-unit scale against metrics.GetHeight(). The virtual
 * BuildDisplayName builds the display name once in the constructor, so an override runs before the
 * subclass constructor body.
 */
using Aspose.Xps;
internal abstract class StyledFontBase : FontComponent {
    private System.Drawing.FontStyle style;
    protected FontMetrics2 metrics;
    private TextRenderState kind;
    protected string displayName;
    protected bool isOutlined;
    protected StyledFontBase(DocumentContext3 a, System.Drawing.FontStyle b, FontMetrics2 c, TextRenderState d)
        : base(a) {
        this.style = b;
        this.metrics = c;
        this.kind = d;
        // Runs last so that BuildDisplayName can read style, metrics and kind. isOutlined still
        // holds false at this point.
        this.displayName = BuildDisplayName();
    }
    /// <summary>
    /// The default writes nothing.
    /// </summary>
    [TableLoad(true)]
    public virtual void WriteData(System.IO.Stream ab) {
    }
    /// <summary>
    /// TrueType, OpenType and collection fonts are subset. Type 1 goes to Type1FontElement. Any other kind
    /// throws.
    /// </summary>
    public static StyledFontBase Create(DocumentContext3 fontState, System.Drawing.FontStyle style, FontMetrics2 reader, TextRenderState type, RenderFlags flags) {
        switch (type) {
            case TextRenderState.TRETYPE:
            case TextRenderState.OPENTYPE:
            case TextRenderState.TRUETYPECOLLECTION:
                // Only this branch receives flags; the Type 1 branch does not get them.
                return new FontSubsetElement(fontState, style, reader, type, flags);
            case TextRenderState.TYPE1:
                return new Type1FontElement(fontState, style, reader, type);
        }
        throw new System.InvalidOperationException(StringTable.Lookup(-823296899));
    }
    protected int ToUnits(int isP) {
        // Integer division truncates: 1638 raw units with height 2048 give 1638000 / 2048 = 799. A
        // height of 0 throws DivideByZeroException.
        return isP * (1000) / metrics.GetHeight();
    }
    public bool NeedsItalicSimulation() {
        // Simulation applies when the requested style has the bit and the font's own style lacks
        // it. For example, asking a Bold font for Bold|Italic simulates only italic.
        return (style & System.Drawing.FontStyle.Italic) != 0 && (metrics.GetStyle() & System.Drawing.FontStyle.Italic) == 0;
    }
    public bool NeedsBoldSimulation() {
        return (style & System.Drawing.FontStyle.Bold) != 0 && (metrics.GetStyle() & System.Drawing.FontStyle.Bold) == 0;
    }
    public string GetDisplayName() {
        return displayName;
    }
    public int GetAscent() {
        // Negated, so a negative scaled value becomes a positive ascent.
        return -ToUnits(metrics.GetRightBearing());
    }
    public int GetDescent() {
        return ToUnits(metrics.GetLeftBearing());
    }
    public int GetLeading() {
        return ToUnits(metrics.GetItalicAngle());
    }
    public int GetStyleFlags() {
        // 32 is always set, 64 is added for italic and 262144 for bold, so a bold italic font
        // gives 262240.
        return (32) | ((metrics.GetStyle() & System.Drawing.FontStyle.Italic) != 0 ? 64 : 0) | ((metrics.GetStyle() & System.Drawing.FontStyle.Bold) != 0 ? 256 * 1024 : 0);
    }
    public System.Drawing.RectangleF GetBounds() {
        // Width and height are differences of raw metric values, and each difference is scaled
        // once after subtracting.
        return new System.Drawing.RectangleF(ToUnits(metrics.GetStrikeoutPos()), ToUnits(metrics.GetStrikeoutThickness()), ToUnits(metrics.GetSuperscriptY() - metrics.GetStrikeoutPos()), ToUnits(metrics.GetSubscriptY() - metrics.GetStrikeoutThickness()));
    }
    public float GetRatio() {
        return metrics.GetPointSize();
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override PdfObjectKind GetCategory() {
        return PdfObjectKind.Font;
    }
    /// <summary>
    /// The font's resource name, under which content streams select it.
    /// </summary>
    internal string GetName() {
        return SettingsProvider.GetResources().AddFont(this);
    }
    internal TextRenderState GetKind() {
        return kind;
    }
    internal bool IsOutlined() {
        return isOutlined;
    }
    internal void SetOutlined(bool value) {
        isOutlined = value;
    }
    protected string GetFamilyName() {
        string tmpFlName = metrics.GetPostScriptName();
        if (tmpFlName == null)
            tmpFlName = metrics.GetFullName().Replace(StringTable.Lookup(-823263954), StringTable.Lookup(-823312081));
        return tmpFlName;
    }
    protected virtual string BuildDisplayName() {
        System.Text.StringBuilder tmp = new System.Text.StringBuilder();
        if (!IsOutlined()) {
            tmp.Append(izx);
            tmp.Append('+');
        }
        tmp.Append(GetFamilyName());
        // The combined check comes first so that a bold-and-italic simulation gets its own suffix
        // instead of the bold one alone.
        if (NeedsBoldSimulation() && NeedsItalicSimulation()) {
            tmp.Append(StringTable.Lookup(-823312095));
        }
        else if (NeedsBoldSimulation()) {
            tmp.Append(StringTable.Lookup(-823311917));
        }
        else if (NeedsItalicSimulation()) {
            tmp.Append(StringTable.Lookup(-823311929));
        }
        // Removes every occurrence of the looked-up string from the whole result, including the
        // prefix and the suffix.
        tmp.Replace(StringTable.Lookup(-823263954), string.Empty);
        return tmp.ToString();
    }
}
