/// <summary>
/// A plain holder of plot options. Only the fill style is given a value at construction, a new
/// ColorPalette; the stroke style, strings and arrays start null, numbers start at zero and flags
/// start false. The setters store whatever they are given without checks, so start, end and step
/// are not ordered or limited here. The getters return the stored objects themselves, so arrays
/// read or written through them are shared with the caller.
/// </summary>
internal sealed class PlotSettings
{
    private ColorPalette fillStyle;
    private string title;
    private string subtitle;
    private string footer;
    private ColorPalette strokeStyle;
    private int pageCount;
    private double[] xValues;
    private double[] yValues;
    private double[] errorValues;
    private double[] weights;
    private double scale;
    private int rows;
    private int columns;
    private string header;
    private string caption;
    private string label;
    private string note;
    private bool visible;
    private int startIndex;
    private int endIndex;
    private int step;
    private string format;
    private bool enabled;

    public PlotSettings()
    {
        fillStyle = new ColorPalette();
    }

    public ColorPalette GetFillStyle()
    {
        return fillStyle;
    }

    public void SetFillStyle(ColorPalette value)
    {
        fillStyle = value;
    }

    public ColorPalette GetStrokeStyle()
    {
        return strokeStyle;
    }

    public void SetStrokeStyle(ColorPalette value)
    {
        strokeStyle = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetSubtitle()
    {
        return subtitle;
    }

    public void SetSubtitle(string value)
    {
        subtitle = value;
    }

    public string GetFooter()
    {
        return footer;
    }

    public void SetFooter(string value)
    {
        footer = value;
    }

    public int GetPageCount()
    {
        return pageCount;
    }

    public void SetPageCount(int value)
    {
        pageCount = value;
    }

    public double[] GetXValues()
    {
        return xValues;
    }

    public void SetXValues(double[] value)
    {
        xValues = value;
    }

    public double[] GetYValues()
    {
        return yValues;
    }

    public void SetYValues(double[] value)
    {
        yValues = value;
    }

    public double[] GetErrorValues()
    {
        return errorValues;
    }

    public void SetErrorValues(double[] value)
    {
        errorValues = value;
    }

    public double[] GetWeights()
    {
        return weights;
    }

    public void SetWeights(double[] value)
    {
        weights = value;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public int GetRows()
    {
        return rows;
    }

    public void SetRows(int value)
    {
        rows = value;
    }

    public int GetColumns()
    {
        return columns;
    }

    public void SetColumns(int value)
    {
        columns = value;
    }

    public string GetHeader()
    {
        return header;
    }

    public void SetHeader(string value)
    {
        header = value;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetNote()
    {
        return note;
    }

    public void SetNote(string value)
    {
        note = value;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public int GetStartIndex()
    {
        return startIndex;
    }

    public void SetStartIndex(int value)
    {
        startIndex = value;
    }

    public int GetEndIndex()
    {
        return endIndex;
    }

    public void SetEndIndex(int value)
    {
        endIndex = value;
    }

    public int GetStep()
    {
        return step;
    }

    public void SetStep(int value)
    {
        step = value;
    }

    public string GetFormat()
    {
        return format;
    }

    public void SetFormat(string value)
    {
        format = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
