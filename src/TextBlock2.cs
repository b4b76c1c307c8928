/*
 * Holds one run of text for drawing: its font, fill and stroke, position, size and text, plus an
 * optional transform, path, clip, effect, tag and z-order. Fill and stroke can be given as colors,
 * which are wrapped in BrushSource and StrokeStyle, and the setters cache a solid color when the
 * brush's GetFont returns 0. The edge and bounds methods place the ascent above and the descent
 * below the location's Y. BuildOutline measures the text, then renders it into a GlyphPath.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class TextBlock2 : ContentNode, IVisitable
{
    /// <summary>
    /// Never null after construction, which the edge methods depend on when they read ascent and
    /// descent.
    /// </summary>
    private readonly FontInfo m_font;
    private Color2 m_startAnchor;
    private FontSource2 m_startNode;
    private Color2 m_endAnchor;
    private StrokeStyle m_endNode;
    private float m_ratio;
    private PointF m_location = PointF.Empty;
    private SizeF m_size = SizeF.Empty;
    private string m_text;
    private AffineMatrix2 m_fillStyle;
    private GlyphPath m_lineStyle;
    private ClipRegion m_textFormat;
    /// <summary>
    /// Set only by the constructor; no setter exists.
    /// </summary>
    private readonly float m_lineWidth;
    private int m_zOrder;
    private ImageData2 m_effect;
    private object m_tag;

    /// <summary>
    /// Both overloads without a ratio pass a ratio of 0.5.
    /// </summary>
    public TextBlock2(FontInfo font, Color2 fill, Color2 stroke, PointF location, string text,
        SizeF size, float lineWidth)
        : this(font, fill, stroke, 0.5f, location, text, size, lineWidth)
    {
    }

    public TextBlock2(FontInfo font, FontSource2 fill, StrokeStyle stroke, PointF location, string text,
        SizeF size, float lineWidth)
        : this(font, fill, stroke, 0.5f, location, text, size, lineWidth)
    {
    }

    /// <summary>
    /// Font and text must not be null, but fill and stroke may be, which leaves the matching cached
    /// color empty.
    /// </summary>
    public TextBlock2(FontInfo font, FontSource2 fill, StrokeStyle stroke, float ratio, PointF location,
        string text, SizeF size, float lineWidth)
    {
        if (font == null)
            throw new ArgumentNullException(StringTable.Lookup(-823322265));

        if (text == null)
            throw new ArgumentNullException(StringTable.Lookup(-823322344));

        m_font = font;
        SetStartNode(fill);
        SetEndNode(stroke);
        m_ratio = ratio;
        m_location = location;
        m_text = text;
        m_size = size;
        m_lineWidth = lineWidth;
    }

    public TextBlock2(FontInfo font, Color2 fill, Color2 stroke, float ratio, PointF location,
        string text, SizeF size, float lineWidth)
        : this(font, new BrushSource(fill), new StrokeStyle(stroke), ratio, location, text, size, lineWidth)
    {
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public FontInfo GetContainer()
    {
        return m_font;
    }

    public Color2 GetStartAnchor()
    {
        return m_startAnchor;
    }

    public FontSource2 GetStartNode()
    {
        return m_startNode;
    }

    public void SetStartNode(FontSource2 value)
    {
        m_startNode = value;
        if (m_startNode != null)
        {
            // The brush is cast to BrushSource and its color cached only when GetFont returns 0;
            // any other value gives an empty anchor.
            m_startAnchor = m_startNode.GetFont() == 0 ? ((BrushSource)m_startNode).GetColor() : Color2.Empty;
            return;
        }
        m_startAnchor = Color2.Empty;
    }

    public Color2 GetEndAnchor()
    {
        return m_endAnchor;
    }

    public StrokeStyle GetEndNode()
    {
        return m_endNode;
    }

    public void SetEndNode(StrokeStyle value)
    {
        m_endNode = value;
        if (m_endNode == null)
        {
            m_endAnchor = Color2.Empty;
            return;
        }
        // When the stroke has no brush, m_endAnchor keeps the value it already had.
        if (m_endNode.GetBrush() != null)
        {
            m_endAnchor = m_endNode.GetBrush().GetFont() == 0
                ? ((BrushSource)m_endNode.GetBrush()).GetColor()
                : Color2.Empty;
        }
    }

    public float GetRatio()
    {
        return m_ratio;
    }

    public PointF GetLocation()
    {
        return m_location;
    }

    public void SetLocation(PointF value)
    {
        m_location = value;
    }

    public SizeF GetSize()
    {
        return m_size;
    }

    public void SetSize(SizeF value)
    {
        m_size = value;
    }

    public string GetText()
    {
        return m_text;
    }

    public AffineMatrix2 GetFillStyle()
    {
        return m_fillStyle;
    }

    public void SetFillStyle(AffineMatrix2 value)
    {
        m_fillStyle = value;
    }

    public GlyphPath GetLineStyle()
    {
        return m_lineStyle;
    }

    public void SetLineStyle(GlyphPath value)
    {
        m_lineStyle = value;
    }

    public ClipRegion GetTextFormat()
    {
        return m_textFormat;
    }

    public void SetTextFormat(ClipRegion value)
    {
        m_textFormat = value;
    }

    public float GetLineWidth()
    {
        return m_lineWidth;
    }

    public int GetZOrder()
    {
        return m_zOrder;
    }

    public void SetZOrder(int value)
    {
        m_zOrder = value;
    }

    public ImageData2 GetEffect()
    {
        return m_effect;
    }

    public void SetEffect(ImageData2 value)
    {
        m_effect = value;
    }

    public object GetTag()
    {
        return m_tag;
    }

    public void SetTag(object value)
    {
        m_tag = value;
    }

    public PointF GetAnchorPoint()
    {
        return new PointF(GetLeftEdge(), GetTopEdge());
    }

    public float GetTopEdge()
    {
        // Top lies one ascent above Y; e.g. Y 100 with ascent 12 gives 88, and a descent of 3 puts
        // the bottom at 103.
        return m_location.Y - m_font.GetAscent();
    }

    public float GetBottomEdge()
    {
        return m_location.Y + m_font.GetDescent();
    }

    public float GetLeftEdge()
    {
        return m_location.X;
    }

    /// <summary>
    /// Width and height come from the stored size, not from the ascent and descent used for the top
    /// edge.
    /// </summary>
    public RectangleF GetBounds()
    {
        return new RectangleF(GetLeftEdge(), GetTopEdge(), GetSize().Width, GetSize().Height);
    }

    public bool HasEffect()
    {
        // An effect counts only when it is set and its IsValid returns true.
        return m_effect != null && m_effect.IsValid();
    }

    /// <summary>
    /// Only the width grows, by the width the caller passes; e.g. 40 by 12 plus a width of 15 gives
    /// 55 by 12.
    /// </summary>
    public void AppendText(string text, float width)
    {
        m_text += text;
        m_size = new SizeF(m_size.Width + width, m_size.Height);
    }

    /// <summary>
    /// Size is reset together with the text, so later AppendText calls count width from zero.
    /// </summary>
    public void ClearText()
    {
        m_text = string.Empty;
        m_size = SizeF.Empty;
    }

    /// <summary>
    /// The measurer must run first, because the renderer takes its result; flag goes unchanged to
    /// the renderer.
    /// </summary>
    public GlyphPath BuildOutline(bool flag)
    {
        TextMeasurer measurer = new TextMeasurer(this);
        measurer.Execute();
        TextPathRenderer renderer = new TextPathRenderer(this, measurer.GetResult(), flag);
        renderer.Execute();
        return renderer.GetPath();
    }
}
