using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Path-data parser
/// </summary>
internal sealed class ConfigParser
{
  /// <summary>
  /// Geometry builder
  /// </summary>
  private ParseResult result;

  /// <summary>
  /// Parser instance
  /// </summary>
  private TokenReader2 reader;
  /// <summary>
  /// Initializes a new instance of the <see cref="ConfigParser"/> class.
  /// </summary>
  public ConfigParser()
  {
  }
  /// <summary>
  /// Parses the path data.
  /// </summary>
  private void ParseCommands()
  {
    result.efo(reader.hiu(StringTable.Lookup(-823288177), -1d));

    result.efm(reader.hiu(StringTable.Lookup(-823288313), -1d));

    result.efm(reader.hiu(StringTable.Lookup(-823302960), true));

    result.efm(ParseFillRule());

    while (reader.hiu(StringTable.Lookup(-823321329)))
    {
      string name = reader.hix();
      if (name == StringTable.Lookup(-823302969))
      {
        result.efm(ParseCloseFigure());
      }
      else if (name == StringTable.Lookup(-823302917))
      {
        result.efm(ParsePolygon());
      }
      else if (name == StringTable.Lookup(-823302932))
      {
        result.efm(ParseEllipse());
      }
      else if (name == StringTable.Lookup(-823302941))
      {
        result.efm(ParseRectangle());
      }
      else if (name == StringTable.Lookup(-823303017))
      {
        result.efm(ParsePath());
      }
      else if (name == StringTable.Lookup(-823303034))
      {
        result.efm(ParsePsPath());
      }
      else
      {
        reader.hiu();
      }
    }
  }
  /// <summary>
  /// Parses the fillrule.
  /// </summary>
  /// <returns></returns>
  private ValueKind ParseFillRule()
  {
    string b = this.reader.hiu(StringTable.Lookup(-823302986), string.Empty);
    if (b == StringTable.Lookup(-823302997))
    {
      return ValueKind.dqq;
    }
    if (b == StringTable.Lookup(-823302818))
    {
      return ValueKind.dqr;
    }
    if (b == StringTable.Lookup(-823302839))
    {
      return ValueKind.aep;
    }
    if (b == StringTable.Lookup(-823302785))
    {
      return ValueKind.aeq;
    }
    if (b == StringTable.Lookup(-823302807))
    {
      return ValueKind.aes;
    }
    if (b == StringTable.Lookup(-823321196))
    {
      return ValueKind.aer;
    }
    return ValueKind.aes;
  }
  /// <summary>
  /// Parses the PS path.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParsePsPath()
  {
    NameValuePair[] points = new NameValuePair[2];
    int count = 0;
    while (this.reader.hiu(StringTable.Lookup(-823303034)))
    {
      string name = this.reader.hix();
      if (name == StringTable.Lookup(-823302814))
      {
        if (count < points.Length)
        {
          points[count] = this.ParsePoint();
          count++;
        }
        else
        {
          this.reader.hiu();
        }
      }
      else
      {
        this.reader.hiu();
      }
    }

    return new avl(points);
  }
  /// <summary>
  /// Parses the path.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParsePath()
  {
    NameValuePair[] points = new NameValuePair[3];
    int count = 0;
    while (this.reader.hiu(StringTable.Lookup(-823303017)))
    {
      string name = this.reader.hix();
      if (name == StringTable.Lookup(-823302814))
      {
        if (count < points.Length)
        {
          points[count] = this.ParsePoint();
          count++;
        }
        else
        {
          this.reader.hiu();
        }
      }
      else
      {
        this.reader.hiu();
      }
    }

    return new bfs(points);
  }
  /// <summary>
  /// Parses the rectangle.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParseRectangle()
  {
    auq rectangle = new auq();

    rectangle.keg(new mh(this.reader.hiu(StringTable.Lookup(-823302891), string.Empty)));
    rectangle.keh(new mh(this.reader.hiu(StringTable.Lookup(-823302900), string.Empty)));
    rectangle.keg(new bc(this.reader.hiu(StringTable.Lookup(-823302905), string.Empty)));
    rectangle.keh(new bc(this.reader.hiu(StringTable.Lookup(-823302853), string.Empty)));

    return rectangle;
  }

  /// <summary>
  /// Parses the close figure.
  /// </summary>
  /// <returns></returns>
  private static ParseNode ParseCloseFigure()
  {
    return new ain();
  }
  /// <summary>
  /// Parses the polygon.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParsePolygon()
  {
    bqo polygon = new bqo();

    while (this.reader.hiu(StringTable.Lookup(-823302917)))
    {
      string name = this.reader.hix();
      if (name == StringTable.Lookup(-823302814))
      {
        polygon.noe(this.ParsePoint());
      }
      else
      {
        this.reader.hiu();
      }
    }

    return polygon;
  }
  /// <summary>
  /// Parses the point.
  /// </summary>
  /// <returns></returns>
  private NameValuePair ParsePoint()
  {
    // Look for attributes
    if (this.reader.hix() != StringTable.Lookup(-823302814))
    {
      throw new System.InvalidOperationException(StringTable.Lookup(-823302865));
    }

    string x = this.reader.hiu(StringTable.Lookup(-823288305), string.Empty);
    string y = this.reader.hiu(StringTable.Lookup(-823288297), string.Empty);

    return new NameValuePair(x, y);
  }
  /// <summary>
  /// Parses the ellipse.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParseEllipse()
  {
    bx ellipse = new bx();
    while (this.reader.hiu(StringTable.Lookup(-823302932)))
    {
      string name = this.reader.hix();
      if (name == StringTable.Lookup(-823302814))
      {
        ellipse.clp(this.ParsePoint());

        return ellipse;
      }
      this.reader.hiu();
    }

    return ellipse;
  }

  /// <summary>
  /// Main parsing function.
  /// </summary>
  /// <param name="reader"></param>
  /// <returns></returns>
  internal ParseResult Parse(TokenReader2 reader)
  {
    if (reader.hix() != StringTable.Lookup(-823321329))
    {
      return null;
    }

    this.reader = reader;
    this.result = new ParseResult();

    //  Parse the path data.
    this.ParseCommands();

    return this.result;
  }
}
/// <summary>
/// Holds a flag and an amount.
/// </summary>
internal sealed class OptionState : OptionBase
{
  /// <summary>
  /// The flag.
  /// </summary>
  private bool flag;
  /// <summary>
  /// The amount.
  /// </summary>
  private double amount;
  /// <summary>
  /// Initializes a new instance of the <see cref="OptionState"/> class.
  /// </summary>
  public OptionState()
  {
  }
  /// <summary>
  /// Gets the flag.
  /// </summary>
  public bool GetFlag()
  {
    return this.flag;
  }
  /// <summary>
  /// Sets the flag.
  /// </summary>
  public void SetFlag(bool value)
  {
    this.flag = value;
  }
  /// <summary>
  /// Gets the amount.
  /// </summary>
  public double GetAmount()
  {
    return this.amount;
  }
  /// <summary>
  /// Sets the amount.
  /// </summary>
  public void SetAmount(double value)
  {
    this.amount = value;
  }
}
internal static class NativeProvider
{
  /// <summary>
  /// Creates the default provider.
  /// </summary>
  /// <returns></returns>
  public static bfq CreateDefault()
  {
    return TryCreateNative() ?? new bv();
  }
  /// <summary>
  /// Helper function to create the native provider.
  /// </summary>
  /// <returns></returns>
  private static bfq TryCreateNative()
  {
    try
    {
      bro temp = new bro();
      if (!IsWorking(temp))
      {
        temp.Dispose();
        return null;
      }
      return temp;
    }
    catch (Exception exception) when (!IsCritical(exception))
    {
      // Cannot use the native provider, use the fallback instead.
      return null;
    }
  }

  /// <summary>
  /// Determines whether the specified exception is critical.
  /// </summary>
  /// <param name="exception">Exception to check.</param>
  /// <returns>True if the exception is critical.</returns>
  private static bool IsCritical(Exception exception)
  {
    return (exception is ThreadAbortException || exception is ThreadInterruptedException);
  }

  /// <summary>
  /// Determines whether the specified provider stores and clears values correctly.
  /// </summary>
  /// <param name="provider">Provider to test.</param>
  /// <returns>True if the specified provider works; otherwise, false.</returns>
  private static bool IsWorking(bfq provider)
  {
    byte[] testValues = { 0, 130, 255 };
    for (int i = 0; i < testValues.Length; i++)
    {
      byte value = testValues[i];
      provider.clk(i, ref value);
    }

    // Check the number of stored values
    if (provider.clj() != testValues.Length)
    {
      return false;
    }

    // First, test the consistency of the stored values.
    for (int i = 0; i < testValues.Length; i++)
    {
      byte tempQuad;
      provider.clj(i, out tempQuad);
      if (tempQuad != testValues[i])
      {
      return false;
      }
    }

    provider.clj();
    if (provider.clj() != 0)
    {
      return false;
    }

    return true;
  }


}
/// <summary>
/// Pair of measured values.
/// </summary>
internal sealed class NameValuePair
{
  /// <summary>
  /// The first value.
  /// </summary>
  private mh name;
  /// <summary>
  /// The second value.
  /// </summary>
  private mh value;
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from string representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(string x, string y)
  {
    this.SetName(new mh(x));
    this.SetValue(new mh(y));
  }
  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class from numerical representation.
  /// </summary>
  /// <param name="x">The first value.</param>
  /// <param name="y">The second value.</param>
  internal NameValuePair(double x, double y)
  {
    this.SetName(new mh(x));
    this.SetValue(new mh(y));
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="NameValuePair"/> class.
  /// </summary>
  internal NameValuePair()
  {
    this.SetName(new mh(0d));
    this.SetValue(new mh(0d));
  }

  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal mh GetName()
  {
    return this.name;
  }
  /// <summary>
  /// Gets or sets the first display unit.
  /// </summary>
  /// <value>The first display unit.</value>
  internal void SetName(mh value)
  {
    this.name = value != null ? value : new mh(0d);
  }

  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal mh GetValue()
  {
    return this.value;
  }
  /// <summary>
  /// Gets or sets the second display unit.
  /// </summary>
  /// <value>The second display unit.</value>
  internal void SetValue(mh value)
  {
    this.value = value != null ? value : new mh(0d);
  }
}
/// <summary>
/// Contains data which is always located in the beginning of TTF-file
/// and represents its properties. Length is always 54 bytes.
/// </summary>
internal sealed class HeadTable4 : nd
{
  /// <summary>
  /// Fixed-point table version number.
  /// </summary>
  public int Version;
  /// <summary>
  /// Fixed-point number. This value is how font is designed to look.
  /// </summary>
  public int FontRevision;
  /// <summary>
  /// Magic number. Must be equal 0x5F0F3CF5.
  /// </summary>
  public uint MagicNumber;
  /// <summary>
  /// Units per em.
  /// </summary>
  public ushort UnitsPerEm;
  /// <summary>
  /// Creation time.
  /// </summary>
  public long Created;
  /// <summary>
  /// Modification time.
  /// </summary>
  public long Modified;
  /// <summary>
  /// Macintosh style.
  /// </summary>
  public ushort MacStyle;
  /// <summary>
  /// Smallest readable size in pixels.
  /// </summary>
  public ushort LowestRecPpem;
  /// <summary>
  /// Font direction hint.
  /// </summary>
  public short FontDirectionHint;
  /// <summary>
  /// Glyph data format.
  /// </summary>
  public short GlyphDataFormat;
  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  private uint checksumAdjustment;
  /// <summary>
  /// Flags.
  /// </summary>
  private ushort flags;
  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  private short xMin;
  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  private short yMin;
  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  private short xMax;
  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  private short yMax;
  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  private short indexToLocFormat;

  /// <summary>
  /// Initializes a new instance of the <see cref="HeadTable4"/> class from the specified data.
  /// </summary>
  /// <param name="tableData">Array of the bytes from the table data.</param>
  public HeadTable4(byte[] tableData)
    : base(pd.erq, tableData)
  {
    BinaryCursor reader = new BinaryCursor(tableData);

    // Table version number
    this.Version = reader.cdg(); // Fixed
    if (this.Version != 0x00010000)
    {
      throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823267405), this.Version, 0x00010000));
    }
    // Revision for font.
    this.FontRevision = reader.cdg(); // Fixed
    // Check sum adjustment
    this.SetChecksumAdjustment(0);
    reader.cde(reader.cde() + 4);
    // Magic number. Must be 0x5F0F3CF5
    this.MagicNumber = reader.phl();
    if (this.MagicNumber != 0x5F0F3CF5)
    {
        throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823268248), this.MagicNumber, 0x5F0F3CF5));
    }
    // Flags
    this.flags = reader.phm();
    // Units per em.
    this.UnitsPerEm = reader.phm();

    // Created
    this.Created = reader.phk(); // Long
    // Modified
    this.Modified = reader.phk(); // Long
    // Minimum x for all glyph bounding boxes
    this.xMin = reader.phn(); // SShort
    // Minimum y for all glyph bounding boxes
    this.yMin = reader.phn(); // SShort
    // Maximum x for all glyph bounding boxes
    this.xMax = reader.phn(); // SShort
    // Maximum y for all glyph bounding boxes
    this.yMax = reader.phn(); // SShort
    // Macintosh specific
    this.MacStyle = reader.phm();
    // Smallest readable size in pixels
    this.LowestRecPpem = reader.phm();
    // Direction hints (See the head table documentation in the OpenType specification).
    this.FontDirectionHint = reader.phn();
    // Index to loc format
    this.indexToLocFormat = reader.phn();
    // Glyph data format
    this.GlyphDataFormat = reader.phn();

    if (tableData.Length != reader.cde())
    {
      throw new System.InvalidOperationException(StringTable.Lookup(-823268315));
    }
  }

  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  public uint GetChecksumAdjustment()
  {
    return this.checksumAdjustment;
  }
  /// <summary>
  /// Checksum adjustment.
  /// </summary>
  public void SetChecksumAdjustment(uint value)
  {
    this.efs(8, value); // Offset
    this.checksumAdjustment = value;
  }

  /// <summary>
  /// Flags
  /// Bit 0: Baseline for font at y =0;
  /// Bit 1: Left sidebearing point at x = 0;
  /// Bit 2: Instructions may depend on point size;
  /// Bit 3: Force ppem to integer values for all internal scaler math; may use fractional ppem sizes if this bit is clear;
  /// Bit 4: Instructions may alter advance width (the advance widths might not scale linearly);
  /// Bit 11: Font data is 'lossless; a result of having been subjected
  ///                               to optimizing transformation and/or compression (e.g. compression
  ///                               mechanisms defined by ISO/IEC 14496-18, MicroType Express, WOFF 
  ///                               2.0 or similar) where the original font code tables can be restored
  ///                               without loss in fidelity. The bit should not be set if any flatness
  ///                               has been introduced in glyph outlines js a result of suchrestoration.
  /// </summary>
  public ushort GetFlags()
  {
    return this.flags;
  }
  /// <summary>
  /// Flags
  /// Bit 0: Baseline for font at y =0;
  /// Bit 1: Left sidebearing point at x = 0;
  /// Bit 2: Instructions may depend on point size;
  /// Bit 3: Force ppem to integer values for all internal scaler math; may use fractional ppem sizes if this bit is clear;
  /// Bit 4: Instructions may alter advance width (the advance widths might not scale linearly);
  /// Bit 11: Font data is 'lossless; a result of having been subjected
  ///                               to optimizing transformation and/or compression (e.g. compression
  ///                               mechanisms defined by ISO/IEC 14496-18, MicroType Express, WOFF 
  ///                               2.0 or similar) where the original font code tables can be restored
  ///                               without loss in fidelity. The bit should not be set if any flatness
  ///                               has been introduced in glyph outlines js a result of suchrestoration.
  /// </summary>
  public void SetFlags(ushort value)
  {
    this.efs(16, value); // Offset
    this.flags = value;
  }

  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  public short GetXMin()
  {
    return this.xMin;
  }
  /// <summary>
  /// Minimum x for all glyph bounding boxes.
  /// </summary>
  public void SetXMin(short value)
  {
    this.efs(36, value); // Offset
    this.xMin = value;
  }

  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  public short GetYMin()
  {
    return this.yMin;
  }
  /// <summary>
  /// Minimum y for all glyph bounding boxes.
  /// </summary>
  public void SetYMin(short value)
  {
    this.efs(38, value); // Offset
    this.yMin = value;
  }

  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  public short GetXMax()
  {
    return this.xMax;
  }
  /// <summary>
  /// Maximum x for all glyph bounding boxes.
  /// </summary>
  public void SetXMax(short value)
  {
    this.efs(40, value); // Offset
    this.xMax = value;
  }

  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  public short GetYMax()
  {
    return this.yMax;
  }
  /// <summary>
  /// Maximum y for all glyph bounding boxes.
  /// </summary>
  public void SetYMax(short value)
  {
    this.efs(42, value); // Offset
    this.yMax = value;
  }

  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  public short GetIndexToLocFormat()
  {
    return this.indexToLocFormat;
  }
  /// <summary>
  /// Index to loc format. 0 for short, 1 for long.
  /// </summary>
  public void SetIndexToLocFormat(short value)
  {
    this.efs(50, value); // Offset
    this.indexToLocFormat = value;
  }

  /// <summary>
  /// Determines whether bit 4 of the flags is set.
  /// </summary>
  /// <returns>True, if bit 4 of the flags is set.</returns>
  public bool IsFlag16Set()
  {
    return (this.GetFlags() & 16) == 16;
  }

  /// <summary>
  /// Sets or clears bit 4 of the flags.
  /// </summary>
  /// <param name="advancedMetrics">True to set the bit.</param>
  public void SetFlag16(bool advancedMetrics)
  {
    if (advancedMetrics)
    {
      this.SetFlags((ushort)(this.GetFlags() | 16));
    }
    else
    {
      this.SetFlags((ushort)(this.GetFlags() & ~16));
    }
  }
}

/// <summary>
/// Pair of double values.
/// </summary>
internal sealed class DoublePair : bqy
{
  /// <summary>
  /// First value
  /// </summary>
  private double first;
  /// <summary>
  /// Second value
  /// </summary>
  private double second;
  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="first"></param>
  /// <param name="second"></param>
  public DoublePair(double first, double second)
  {
      this.first = first;
      this.second = second;
  }
  /// <summary>
  /// The first value
  /// </summary>
  public double GetFirst()
  {
      return first;
  }
  /// <summary>
  /// The second value
  /// </summary>
  public double GetSecond()
  {
      return second;
  }
}

/// <summary>
/// Represents the Character to Glyph Index Mapping table.
/// </summary>
internal sealed class FontRecord : IBrushRecord
{
  /// <summary>
  /// Array of encoding records.
  /// </summary>
  private brv[] subtables;
  /// <summary>
  /// Record index.
  /// </summary>
  private int index;
  /// <summary>
  /// Initializes a new instance of the <see cref="FontRecord"/> class.
  /// </summary>
  internal FontRecord()
  {
  }
  /// <summary>
  /// Initializes the specified reader.
  /// </summary>
  /// <param name="reader">The reader.</param>
  internal void ReadFrom(ExtendedStreamReader reader)
  {
    this.index = reader.ReadInt32();
    reader.ReadInt16();
    int numberOfRecords = (int)reader.ReadInt16(); // numTables

    this.subtables = new brv[numberOfRecords];
    for (int i = 0; i < numberOfRecords; ++i)
    {
      this.subtables[i] = new brv(reader.ReadInt32()); // Offset
    }
  }

  /// <summary>
  /// Record kind.
  /// </summary>
  xv IBrushRecord.cma()
  {
    return xv.dbz;
  }
  /// <summary>
  /// Record index.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public int Index()
  {
    return this.index;
  }
  /// <summary>
  /// Record index.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public void SetIndex(int value)
  {
    this.index = value;
  }
  /// <summary>
  /// Array of encoding records.
  /// </summary>
  internal brv[] GetSubtables()
  {
    return this.subtables;
  }
}
internal sealed class ObjectHandler : IPositionFinder
{
  /// <summary>
  /// Style record used for the lookup.
  /// </summary>
  private StyleRecord style;
  /// <summary>
  /// Layout options.
  /// </summary>
  private LayoutOptions options;
  /// <summary>
  /// Initializes a new instance of the <see cref="ObjectHandler"/> class.
  /// </summary>
  /// <param name="style">Style record used for the lookup.</param>
  /// <param name="options">Layout options.</param>
  internal ObjectHandler(StyleRecord style, LayoutOptions options)
  {
    this.style = style;
    this.options = options;
  }
  /// <summary>
  /// Tries to find a position for the glyph at the current scanning position.
  /// The current scanning position is increased after a successfull lookup.
  /// </summary>
  /// <param name="run">Glyph run.</param>
  /// <param name="index">Current scanning position.</param>
  /// <returns>True if a position was found.</returns>
  public bool TryFind(GlyphRun run, ref int index)
  {
    // Try to find a final position for the first glyph of the sequence
    if (!this.style.GetPosition().frw(run.GlyphAt(index).dgo()))
    {
      return false;
    }

    // Didn't find anything?
    if (this.style.GetStyleIndex() == 0)
    {
      return false;
    }

    BinaryHelpers.AccumulateOffsets(this.style.GetStyleRef(), run.GlyphAt(index).ppa(), run);
    index = index + 1;
    return true;
  }
}
internal sealed class ReservedMarker
{
  /// <summary>
  /// Initializes a new instance of the <see cref="ReservedMarker"/> class.
  /// </summary>
  public ReservedMarker()
  {
  }
}
/// <summary>
/// Reads and writes character map tables.
/// </summary>
internal sealed class FontTableEncoder
{
  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  private bool strictMode;
  /// <summary>
  /// Indices used when writing.
  /// </summary>
  private System.Collections.Generic.List<int> indices;
  /// <summary>
  /// Initializes a new instance of the <see cref="FontTableEncoder"/> class.
  /// </summary>
  private FontTableEncoder()
  {
  }
  /// <summary>
  /// The size of the header marker.
  /// </summary>
  private static int headerSize = 4;

  /// <summary>
  /// Factory.
  /// </summary>
  /// <returns>New instance.</returns>
  public static FontTableEncoder Create()
  {
    return new FontTableEncoder();
  }

  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  /// <returns></returns>
  public void SetStrictMode(bool value)
  {
    this.strictMode = value;
  }

  /// <summary>
  /// If true, single records cannot be read from a stream.
  /// </summary>
  /// <returns></returns>
  public bool IsStrictMode()
  {
    return this.strictMode;
  }

  /// <summary>
  /// Reads one or more packets from the reader.
  /// </summary>
  public CharMapTable[] ReadAll(System.IO.StreamReader reader)
  {
    if (HasMultipleRecords(reader))
    {
      return this.ReadMultiple(reader);
    }

    return new CharMapTable[] { this.ReadSingle(reader) };
  }

  public CharMapTable.TableBuilder[] ReadRecords(System.IO.StreamReader reader)
  {
    if (HasMultipleRecords(reader))
    {
      return this.ReadMultipleRecords(reader);
    }

    return new CharMapTable.TableBuilder[] { this.ReadSingleRecord(reader) };
  }

  /// <summary>
  /// Reads a packet from the reader.
  /// </summary>
  private CharMapTable ReadSingle(System.IO.StreamReader reader)
  {
    return this.ReadSingleRecord(reader).pxp();
    }

  /// <summary>
  /// Reads all the packets from the reader.
  /// </summary>
  private CharMapTable[] ReadMultiple(System.IO.StreamReader reader)
  {
    CharMapTable.TableBuilder[] rawPackets = this.ReadMultipleRecords(reader);
    CharMapTable[] result = new CharMapTable[rawPackets.Length];
    for (int i = 0; i < result.Length; ++i)
    {
      result[i] = rawPackets[i].pxp();
    }

    return result;
    }

  /// <summary>
  /// Reads a packet from the reader.
  /// </summary>
  private CharMapTable.TableBuilder ReadSingleRecord(System.IO.StreamReader reader)
  {
    if (this.IsStrictMode())
    {
      throw new System.IO.IOException(StringTable.Lookup(-823312419));
    }

    return CharMapTable.TableBuilder.ejx(this, reader);
  }

  /// <summary>
  /// Reads all the packets from the reader.
  /// </summary>
  private CharMapTable.TableBuilder[] ReadMultipleRecords(System.IO.StreamReader reader)
  {
    BigEndianWriter bytes = BigEndianWriter.nzm((int)reader.BaseStream.Length);
    bytes.nzm(reader);
    return ReadMultipleRecordsFromBytes(bytes);
  }

  /// <summary>
  /// Returns true if the stream holds several packets.
  /// </summary>
  private static bool HasMultipleRecords(System.IO.StreamReader reader)
  {
    byte[] temp = new byte[FontTableEncoder.headerSize];
    reader.BaseStream.Read(temp, 0, temp.Length);
    reader.BaseStream.Position -= FontTableEncoder.headerSize;

    return CodePointIds.kkh == CodePointIds.kmd(temp);
  }

  /// <summary>
  /// Reads the packets from the buffer.
  /// </summary>
  public CharMapTable[] ReadAllFromBytes(byte[] buffer)
  {
    BigEndianWriter bytes = BigEndianWriter.nzm(buffer);

    if (HasMultipleRecords(bytes))
    {
      return this.ReadMultipleFromBytes(bytes);
    }

    return new CharMapTable[] { this.ReadSingleFromBytes(bytes) };
  }

  /// <summary>
  /// Reads the raw packets from the buffer.
  /// </summary>
  public CharMapTable.TableBuilder[] ReadRecordsFromBytes(byte[] buffer)
  {
    BigEndianWriter bytes = BigEndianWriter.nzm(buffer);

    if (HasMultipleRecords(bytes))
    {
      return this.ReadMultipleRecordsFromBytes(bytes);
    }

    return new CharMapTable.TableBuilder[] { this.ReadRecordAt(bytes, 0) };
  }
  /// <summary>
  /// Reads a packet from the buffer.
  /// </summary>
  /// <param name="bytes">Packet data.</param>
  /// <returns>Parsed packet.</returns>
  private CharMapTable ReadSingleFromBytes(BigEndianWriter bytes)
  {
    return this.ReadRecordAt(bytes, 0).pxp();
  }

  /// <summary>
  /// Reads all the packets from the buffer.
  /// </summary>
  private CharMapTable[] ReadMultipleFromBytes(BigEndianWriter bytes)
  {
    CharMapTable.TableBuilder[] rawPackets = this.ReadMultipleRecordsFromBytes(bytes);
    CharMapTable[] result = new CharMapTable[rawPackets.Length];
    for (int i = 0; i < result.Length; ++i)
    {
      result[i] = rawPackets[i].pxp();
    }

    return result;
  }

  /// <summary>
  /// Reads a packet at the specified offset.
  /// </summary>
  /// <param name="bytes">Packet data buffer.</param>
  /// <param name="offset">Absolute offset of the data buffer.</param>
  /// <returns>Parsed packet.</returns>
  private CharMapTable.TableBuilder ReadRecordAt(BigEndianWriter bytes, int offset)
  {
    return CharMapTable.TableBuilder.ejx(this, bytes, offset);
  }

  /// <summary>
  /// Reads all the packets from the buffer.
  /// </summary>
  private CharMapTable.TableBuilder[] ReadMultipleRecordsFromBytes(BigEndianWriter bytes)
  {
    bytes.mlc(0);
    bytes.mle(FontTableEncoder.headerSize);

    int packetsCount = bytes.mlc(8);
    CharMapTable.TableBuilder[] result = new CharMapTable.TableBuilder[packetsCount];
    for (int i = 0, offset = 12; i < packetsCount; ++i, offset += 4)
    {
      int size = bytes.mlc(offset);

      result[i] = this.ReadRecordAt(bytes, size);
    }

    return result;
  }

  /// <summary>
  /// Returns true if the buffer holds several packets.
  /// </summary>
  private static bool HasMultipleRecords(ByteSource bytes)
  {
    byte[] temp = new byte[FontTableEncoder.headerSize];
    bytes.mkw(0, temp, 0, temp.Length);

    return CodePointIds.kkh == CodePointIds.kmd(temp);
  }

  /// <summary>
  /// Writes the table to the specified stream.
  /// </summary>
  /// <param name="raw">The table to write.</param>
  /// <param name="writer">The target's writer.</param>
  public void WriteTo(CharMapTable raw, System.IO.StreamWriter writer)
  {
    raw.Write(writer, this.indices);
  }

  /// <summary>
  /// Sets indices used when writing.
  /// </summary>
  /// <param name="headers">List of indices.</param>
  public void SetIndices(System.Collections.Generic.List<int> headers)
  {
    this.indices = new System.Collections.Generic.List<int>(headers);
  }

  /// <summary>
  /// Creates a new raw packet.
  /// </summary>
  public CharMapTable.TableBuilder CreateRecord()
  {
    return CharMapTable.TableBuilder.ejx(this);
  }
}
internal sealed class ColorTransform
{
  private float[] matrix;
  public ColorTransform(float[] colorTransform)
  {
    if (colorTransform.Length != 12 && colorTransform.Length != 9)
    {
      throw new System.ArgumentException(StringTable.Lookup(-823326041));
    }

    this.matrix = colorTransform;
  }

  public void Transform(float[] color)
  {
    float c = ColorMath.Clamp01(color[0]);
    float m = ColorMath.Clamp01(color[1]);
    float y = ColorMath.Clamp01(color[2]);

    float c2 = this.matrix[0] * c + this.matrix[1] * m + this.matrix[2] * y;
    float m2 = this.matrix[3] * c + this.matrix[4] * m + this.matrix[5] * y;
    float y2 = this.matrix[6] * c + this.matrix[7] * m + this.matrix[8] * y;

    if (this.matrix.Length == 12)
    {
      c2 += this.matrix[9];
      m2 += this.matrix[10];
      y2 += this.matrix[11];
    }

    // Overwrite the color
    color[0] = ColorMath.Clamp01(c2);
    color[1] = ColorMath.Clamp01(m2);
    color[2] = ColorMath.Clamp01(y2);
  }
}
/// <summary>
/// Wraps an enumerator.
/// </summary>
internal class EnumeratorWrapper
{
  /// <summary>
  /// Wrapped enumerator.
  /// </summary>
  private readonly System.Collections.IEnumerator enumerator;

  /// <summary>
  /// Initializes a new instance of the <see cref="EnumeratorWrapper"/> class.
  /// </summary>
  public EnumeratorWrapper(System.Collections.IEnumerator enumerator)
  {
    this.enumerator = enumerator;
  }

  /// <summary>
  /// Advances the enumerator to the next element in the collection
  /// </summary>
  public bool MoveNext()
  {
    return this.enumerator.MoveNext();
  }

  /// <summary>
  /// Resets the wrapped enumerator.
  /// </summary>
  public void Reset()
  {
    this.enumerator.Reset();
  }

  /// <summary>
  /// Gets the current element in the collection.
  /// </summary>
  public object GetCurrent()
  {
    return this.enumerator.Current;
  }

  /// <summary>
  /// Gets enclosed enumerator.
  /// </summary>
  protected System.Collections.IEnumerator GetEnumerator()
  {
    return this.enumerator;
  }
}
/// <summary>
/// Visitable render context.
/// </summary>
internal abstract class RenderNodeBase : aka
{
  /// <summary>
  /// Accepts a visitor.
  /// </summary>
  /// <param name="visitor">Render target.</param>
  public abstract void ApplyTo(IRenderTarget visitor);

  /// <summary>
  /// Clones the context.
  /// </summary>
  public abstract RenderNodeBase Clone();

  /// <summary>
  /// Resolves the value for the specified context.
  /// </summary>
  /// <param name="path">Resource container.</param>
  public abstract Color2 ResolveFor(RenderContext path);

  /// <summary>
  /// Ctor
  /// </summary>
  protected RenderNodeBase()
  {
  }

  /// <summary>
  /// Returns the default font source.
  /// </summary>
  /// <param name="resources">Resource container.</param>
  [TableLoadAttribute(true)]
  public virtual FontSource2 GetDefault(RenderContext resources)
  {
    return FontSource2.CreateDefault();
  }
}
/// <summary>
/// Value with an integer tag.
/// </summary>
internal sealed class TaggedValue : bqm
{
  /// <summary>
  /// Tag value
  /// </summary>
  private int tag;
  /// <summary>
  /// Ctor
  /// </summary>
  public TaggedValue()
  {
  }
  /// <summary>
  /// Tag value
  /// </summary>
  public int GetTag()
  {
      return tag;
  }
  /// <summary>
  /// Tag value
  /// </summary>
  public void SetTag(int value)
  {
      tag = value;
  }
  /// <summary>
  /// Getter
  /// </summary>
  /// <returns></returns>
  [System.Runtime.CompilerServices.SpecialName]
  public override int GetKind()
  {
      return 9;
  }
  /// <summary>
  /// Copies the value
  /// </summary>
  /// <param name="original"></param>
  /// <returns></returns>
  public override AtomBase CopyFrom(AtomBase original)
  {
      hnr(original.hnr());
      int type = original.GetKind();

      if (type == 9)
      {
          SetTag(((TaggedValue)original).GetTag());
      }
      else
      {
          throw new ArgumentOutOfRangeException();
      }
      return this;
  }
  /// <summary>
  /// Makes a clone
  /// </summary>
  public override AtomBase Clone()
  {
      TaggedValue clone = new TaggedValue();
      clone.SetTag(tag);
      clone.hnr(hnr());
      return clone;
  }
}
/// <summary>
/// Minimum, maximum and marker values.
/// </summary>
internal sealed class Bounds
{
  /// <summary>
  /// Maximum value.
  /// </summary>
  public double Maximum;
  /// <summary>
  /// Marker value.
  /// </summary>
  public long Marker = long.MinValue;
  /// <summary>
  /// Minimum value.
  /// </summary>
  public double Minimum;
  /// <summary>
  /// Initializes a new instance of the <see cref="Bounds"/> class.
  /// </summary>
  public Bounds()
  {
  }
}
/// <summary>
/// Holds a count.
/// </summary>
internal sealed class RecordCounter : oe
{
  /// <summary>
  /// The count.
  /// </summary>
  private int count;
  /// <summary>
  /// Initializes a new instance of the <see cref="RecordCounter"/> class.
  /// </summary>
  public RecordCounter()
  {
  }

  /// <summary>
  /// Gets the count.
  /// </summary>
  public int GetCount()
  {
      return count;
  }

  /// <summary>
  /// Sets the count.
  /// </summary>
  public void SetCount(int value)
  {
      count = value;
  }
}
/// <summary>
/// Represents a versioned font table.
/// </summary>
internal sealed class Os2Table2 : nd
{
  /// <summary>
  /// 0x00010000 or 0x00005000.
  /// </summary>
  public int Version;
  public ushort XAvgCharWidth;
  public ushort UsWeightClass;
  public ushort UsWidthClass;
  public ushort FsType;
  public ushort YSubscriptXSize;
  public ushort YSubscriptYSize;
  public ushort YSubscriptXOffset;
  public ushort YSubscriptYOffset;
  public ushort YSuperscriptXSize;
  public ushort YSuperscriptYSize;
  public ushort YSuperscriptXOffset;
  public ushort YSuperscriptYOffset;
  /// <summary>
  /// Value stored at offset 26.
  /// </summary>
  private ushort strikeoutSize;
  /// <summary>
  /// Value stored at offset 28.
  /// </summary>
  private ushort strikeoutPosition;
  /// <summary>
  /// Initializes a new instance of the <see cref="Os2Table2"/> class.
  /// </summary>
  public Os2Table2(byte[] tableData)
    : base(pd.ert, tableData)
  {
    BinaryCursor reader = new BinaryCursor(tableData);
    this.Version = reader.cdg();
    if (this.Version != 0x00005000 && this.Version != 0x00010000)
    {
      throw new System.InvalidOperationException(string.Format(StringTable.Lookup(-823267842), this.Version, 0x00005000, 0x00010000));
    }
    this.XAvgCharWidth = reader.phm();
    if (this.Version == 0x00010000)
    {
      this.UsWeightClass = reader.phm();
      this.UsWidthClass = reader.phm();
      this.FsType = reader.phm();
      this.YSubscriptXSize = reader.phm();
      this.YSubscriptYSize = reader.phm();
      this.YSubscriptXOffset = reader.phm();
      this.YSubscriptYOffset = reader.phm();
      this.YSuperscriptXSize = reader.phm();
      this.YSuperscriptYSize = reader.phm();
      this.YSuperscriptXOffset = reader.phm();
      this.strikeoutSize = reader.phm();
      this.strikeoutPosition = reader.phm();
      this.YSuperscriptYOffset = reader.phm();
    }
    if (tableData.Length != reader.cde())
    {
      throw new System.InvalidOperationException(StringTable.Lookup(-823267929));
    }
  }

  /// <summary>
  /// Gets the value stored at offset 26.
  /// </summary>
  /// <returns></returns>
  public ushort GetStrikeoutSize()
  {
    return this.strikeoutSize;
  }
  /// <summary>
  /// Sets the value stored at offset 26.
  /// </summary>
  /// <returns></returns>
  public void SetStrikeoutSize(ushort value)
  {
    this.efs(26, value); // Offset
    this.strikeoutSize = value;
  }

  /// <summary>
  /// Gets the value stored at offset 28.
  /// </summary>
  /// <returns></returns>
  public ushort GetStrikeoutPosition()
  {
    return this.strikeoutPosition;
  }

  /// <summary>
  /// Sets the value stored at offset 28.
  /// </summary>
  /// <returns></returns>
  public void SetStrikeoutPosition(ushort value)
  {
    this.efs(28, value); // Offset
    this.strikeoutPosition = value;
  }
}
/// <summary>
/// Resolves run properties against a render context.
/// </summary>
internal sealed class StyleResolverContext : og
{
  private readonly RenderContext context;
  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="resources"></param>
  public StyleResolverContext(RenderContext resources)
  {
    this.context = resources;
  }
  /// <summary>
  /// Resolves the fill of the run properties.
  /// </summary>
  public Color2 ResolveStyle(RunProperties transform)
  {
      return transform.GetFill().ResolveFor(context);
  }
  /// <summary>
  /// Resolves the outline of the run properties, if any.
  /// </summary>
  /// <param name="transform"></param>
  public Color2 ResolveParentStyle(RunProperties transform)
  {
      return transform.GetOutline().dwp() != null ? transform.GetOutline().dwp().ResolveFor(context) : Color2.hty;
  }
}
internal sealed class NullPlaceholder
{
  /// <summary>
  /// Ctor
  /// </summary>
  public NullPlaceholder()
  {
  }
}
