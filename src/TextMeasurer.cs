/*
 * Measures strings with System.Drawing through one Graphics whose page unit is points, either
 * created here or supplied by the caller. In desktop mode the created Graphics comes from a hidden
 * Form shared by all instances; otherwise it comes from a 1 by 1 BitmapCanvas. Each measurement
 * and the format getter lock on a per-instance object. Fonts whose name contains a particular
 * string get four character substitutions before measuring. Only a Graphics created here is
 * disposed on release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class TextMeasurer : IDisposable
{
    private bool disposed = false;
    /// <summary>
    /// Created once for the type when the runtime mode is Desktop; in other modes it is null, and
    /// instances draw on their own canvas instead.
    /// </summary>
    private static readonly Form hiddenForm = RuntimeInfo.GetMode() == RuntimeMode.Desktop ? new Form() : (Form)null;
    private Graphics graphics;
    private BitmapCanvas canvas;
    private StringFormat format;
    private bool ownsGraphics = true;
    private object syncRoot = new object();

    public TextMeasurer()
    {
        lock (this.syncRoot)
        {
            this.canvas = new BitmapCanvas(1, 1);
            this.graphics = RuntimeInfo.GetMode() == RuntimeMode.Desktop ? TextMeasurer.hiddenForm.CreateGraphics() : ImageInspector.CreateGraphics((Image)this.canvas.GetBitmap());
            this.graphics.PageUnit = GraphicsUnit.Point;
            this.ownsGraphics = true;
            this.format = new StringFormat(StringFormat.GenericTypographic);
            // MeasureTrailingSpaces makes trailing spaces count toward the width, which
            // GenericTypographic alone leaves out.
            this.format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }
    }

    /// <summary>
    /// Builds the owned Graphics through the default constructor, then replaces the typographic
    /// format with a, which is used as given and not copied.
    /// </summary>
    public TextMeasurer(StringFormat a)
      : this()
    {
        lock (this.syncRoot)
            this.format = a;
    }

    /// <summary>
    /// Uses the caller's Graphics without owning it: no canvas is created, and Release leaves the
    /// Graphics undisposed.
    /// </summary>
    public TextMeasurer(Graphics a, StringFormat b)
    {
        lock (this.syncRoot)
        {
            this.graphics = a;
            this.format = b;
            this.ownsGraphics = false;
        }
    }

    /// <summary>
    /// Runs once, since later calls return at the disposed check; the canvas and Graphics are
    /// disposed only when this instance created them.
    /// </summary>
    protected void Release(bool a)
    {
        if (this.disposed)
            return;
        lock (this.syncRoot)
        {
            if (this.ownsGraphics)
            {
                if (this.canvas != null)
                {
                    this.canvas.Dispose();
                    this.canvas = (BitmapCanvas)null;
                }
                if (this.graphics != null)
                {
                    this.graphics.Dispose();
                    this.graphics = (Graphics)null;
                }
            }
        }
        this.disposed = true;
    }

    public void Dispose()
    {
        this.Release(true);
        GC.SuppressFinalize((object)this);
    }

    /// <summary>
    /// The substitution changes only the local copy of the string. Measuring from PointF.Empty with
    /// no layout size gives the unwrapped size in points under the instance format.
    /// </summary>
    public SizeF MeasureString(string a, Font b)
    {
        lock (this.syncRoot)
        {
            TextMeasurer.ReplaceSymbolChars(b, ref a);
            return this.graphics.MeasureString(a, b, PointF.Empty, this.format);
        }
    }

    /// <summary>
    /// The Font built from b and the resources serve only this one measurement, and the resources
    /// are disposed when it returns.
    /// </summary>
    public SizeF MeasureStringWithStyle(string a, FontInfo b)
    {
        using (FontResources resources = new FontResources())
            return this.MeasureString(a, FontFactory.CreateFont(b, resources));
    }

    public SizeF MeasureStringFit(string a, Font b, SizeF g, StringFormat i, out int r, out int @as)
    {
        lock (this.syncRoot)
        {
            TextMeasurer.ReplaceSymbolChars(b, ref a);
            return this.graphics.MeasureString(a, b, g, i, out r, out @as);
        }
    }

    /// <summary>
    /// The width comes from measuring a one-character string under the instance format.
    /// </summary>
    public float MeasureCharWidth(char a, Font b)
    {
        return this.MeasureString(a.ToString(), b).Width;
    }

    /// <summary>
    /// Returns the instance's format object itself, not a copy.
    /// </summary>
    public StringFormat GetStringFormat()
    {
        lock (this.syncRoot)
            return this.format;
    }

    /// <summary>
    /// Returns false and leaves b untouched unless the font name contains the looked-up string. The
    /// four replacements run in order, so each later one sees the result of the earlier ones, and
    /// callers ignore the return value.
    /// </summary>
    private static bool ReplaceSymbolChars(Font a, ref string b)
    {
        if (a.Name.IndexOf(StringTable.Lookup(-823314404)) == -1)
            return false;
        b = b.Replace(StringTable.Lookup(-823314410), StringTable.Lookup(-823314423));
        b = b.Replace(StringTable.Lookup(-823314430), StringTable.Lookup(-823314379));
        b = b.Replace(StringTable.Lookup(-823314386), StringTable.Lookup(-823314399));
        b = b.Replace(StringTable.Lookup(-823314214), StringTable.Lookup(-823314227));
        return true;
    }
}
