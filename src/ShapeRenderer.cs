/*
 * Writes one path as a self-contained block: an id, its bounds, a fill style and a line style,
 * then the path records.
 */
using System.Drawing;

internal sealed class ShapeRenderer : ContentWriter2
{


    #region Constructor

    public ShapeRenderer(PackageContext paramXpsDocument) : base(paramXpsDocument)
    {
    }
    #endregion

    /// <summary>
    /// Everything is written between BeginBlock and EndBlock, which closes the block with chunk
    /// type 83. The bounds from BoundsCalculator are rounded and written twice, in left, right,
    /// top, bottom order.
    /// </summary>
    public void WriteShape(GlyphPath paramVisualBrush, short paramBrushIndex)
    {
        LengthPrefixWriter g = new LengthPrefixWriter(this.Context());
        g.BeginBlock();
        this.Output().WriteValue((int)paramBrushIndex);

        RectangleF rect = new BoundsCalculator().CalculateBounds(paramVisualBrush);
        this.Output().Write(ImageStreamHelper.RoundToInt((double)rect.Left), ImageStreamHelper.RoundToInt((double)rect.Right), ImageStreamHelper.RoundToInt((double)rect.Top), ImageStreamHelper.RoundToInt((double)rect.Bottom));
        this.Output().Write(ImageStreamHelper.RoundToInt((double)rect.Left), ImageStreamHelper.RoundToInt((double)rect.Right), ImageStreamHelper.RoundToInt((double)rect.Top), ImageStreamHelper.RoundToInt((double)rect.Bottom));
        this.Output().WriteValue(0, 5, false);
        this.Output().WriteValue(0, 1, false);
        this.Output().WriteValue(0, 1, false);
        this.Output().WriteValue(0, 1, false);

        // The path's font source is used as the fill only when it exists and the path is closed;
        // otherwise a BrushSource of Color2.htx is used. A missing stroke becomes a transparent
        // one of width 1.
        FontSource2 brush = paramVisualBrush.GetFontSource() != null && LinearPathChecker.IsClosedPath(paramVisualBrush) ? paramVisualBrush.GetFontSource() : new BrushSource(Color2.htx);
        FillStyleWriter brushWriter = new FillStyleWriter(this.Context());
        brushWriter.WriteFillStyles(brush);
        StrokeStyle g1 = paramVisualBrush.GetBrush() != null ? paramVisualBrush.GetBrush() : new StrokeStyle(Color2.Transparent, 1.0f);
        LineStyleWriter strokeWriter = new LineStyleWriter(this.Context());
        strokeWriter.WriteLineStyles(g1);
        this.Output().WriteValue(1, 4, false);
        this.Output().WriteValue(1, 4, false);
        // Line and fill styles are selected before the path is plotted, and the end record follows
        // the path.
        PathTarget f = new PathTarget(this.Context());
        f.SelectLineStyle();
        f.SelectFillStyle();
        PathPlotter h = new PathPlotter(this.Context());
        h.Accept(paramVisualBrush);
        f.WriteEndRecord();

        g.EndBlock((DataChunk)83);
    }


}
