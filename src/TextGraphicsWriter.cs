/// <summary>
/// Builds a text document from drawing calls: each Draw overload appends formatted markup to body,
/// while font family names and colors are collected into deduplicated string and color tables that
/// the markup refers to by index. ToString emits a header, the string table, the color table and
/// the body, then a closing brace. Indexes handed out during Draw match table positions because
/// both tables only grow and are written in insertion order, so ToString must come after the Draw
/// calls it should include.
/// </summary>
internal sealed class TextGraphicsWriter: RenderState
{
  private System.Collections.Specialized.StringCollection strings;
  private System.Collections.Generic.List<Color2> colors;
  private readonly System.Text.StringBuilder body;
  public TextGraphicsWriter(RenderState state)
    : base(state)
  {
    body = new System.Text.StringBuilder();
    strings = new System.Collections.Specialized.StringCollection();
    colors = new System.Collections.Generic.List<Color2>();
  }

  private int AddString(string value)
  {
    // Null or empty strings map to index 0 without being stored; otherwise an existing entry's
    // index is reused, and StringCollection.Add returns the index of a new entry.
    if (value != null && value.Length != 0)
    {
      int index = strings.IndexOf(value);
      if (index < 0)
      {
        return strings.Add(value);
      }
      else
      {
        return index;
      }
    }
    return 0;
  }

  public int AddNode(Color2 color)
  {
    // Colors are matched by equality through Contains and IndexOf, so equal colors share one
    // index.
    if (!colors.Contains(color))
    {
      colors.Add(color);
    }
    return colors.IndexOf(color);
  }

  public void AppendWrapped(string content, string tag)
  {
    // A non-empty tag wraps the content between an opening part formatted with the tag and a fixed
    // closing part; an empty tag writes the content alone, and a null tag throws.
    if (tag.Length != 0)
    {
      body.AppendFormat(
        StringTable.Lookup(
          -823315979),
        tag);
    }
    body.Append(content);
    if (tag.Length != 0)
    {
      body.Append(
        StringTable.Lookup(
          -823316035));
    }
  }

  public override void Draw(
  System.Drawing.PointF location,
  string text,
  int value)
  {
    // The location is scaled through CoordinateScaler before formatting, while value and text are
    // inserted as given.
    System.Drawing.PointF position = CoordinateScaler.Scale(location);
    body.AppendFormat(
      StringTable.Lookup(
        -823316044),
      new object[]
      {
        position.X,
        position.Y,
        value,
        text
      });
  }

  public override void Draw(FontInfo font, Color2
    foreground, Color2 background, System.Drawing.PointF location,
    string text, System.Drawing.SizeF size,
    float angle, string tag)
  {
    // Starts from a base prefix and appends a bold part and an italic part as the font requires,
    // then the formatted entry.
    string content = StringTable.Lookup(
        -823314831);
    if (font.IsBold())
    {
      content += StringTable.Lookup(
          -823314844);
    }
    if (font.IsItalic())
    {
      content += StringTable.Lookup(
          -823314913);
    }
    System.Drawing.PointF position = CoordinateScaler.Scale(
      location);
    System.Drawing.SizeF scaledSize = CoordinateScaler.Scale(
      size);
    // The entry holds the scaled box, both color indexes, the family-name index, the font size
    // doubled (12 is written as 24) and the text; AddNode registers both colors as it runs.
    content += string.Format(
        StringTable.Lookup(
          -823314922),
      new object[]
      {
        position.X,
        position.Y,
        scaledSize.Width,
        scaledSize.Height,
        AddNode(foreground),
        AddNode(background),
        AddString(font.GetFamilyName()),
        font.GetSize() * 2f,
        text
      });
    AppendWrapped(content, tag);
  }

  public override void Draw(
    System.Drawing.PointF first,
    System.Drawing.PointF second,
    System.Drawing.PointF third,
    System.Drawing.PointF fourth)
  {
    // The four points are rendered through a RenderScope2, and its output is written as an image
    // at the origin with no ImageData and no tag.
    RenderScope2 scope = new RenderScope2(this);
    scope.Draw(first, second, third, fourth);
    Draw(scope.GetSize(),
      new System.Drawing.PointF(0f, 0f), scope.GetData(), null, string.Empty);
  }

  public override void Draw(
    System.Drawing.PointF location, string text)
  {
    body.AppendFormat(
      StringTable.Lookup(
        -823314697),
      text, text);
  }

  public override void Draw(
  System.Drawing.SizeF size, System.Drawing.
    PointF location, byte[] data, ImageData image, string tag)
  {
    ImageMarkup markup = new ImageMarkup(
      location, size, data, image);
    AppendWrapped(markup.ToString(), tag);
  }

  public override void Draw(
    System.Collections.Generic.List<System.Drawing.PointF> points)
  {
    // Writes the point count, then one entry per point with unscaled coordinates, then the extent
    // that CoordinateScaler computes from the points.
    System.Drawing.SizeF extent = CoordinateScaler.Scale(points);
    body.AppendFormat(
      StringTable.Lookup(
        -823314802),
      points.Count);
    foreach (System.Drawing.PointF
      point in points)
    {
      body.AppendFormat(
        StringTable.Lookup(
          -823314778),
        point.X, point.Y);
    }
    body.AppendFormat(
      StringTable.Lookup(
        -823314615),
      extent.Width,
      extent.Height);
  }

  public override void Draw(
    System.Drawing.PointF location, string text,
    System.Drawing.SizeF size, bool flag)
  {
    body.AppendFormat(
      StringTable.Lookup(
        -823314592),
      text);
  }

  public override void
    Draw(System.Drawing.PointF location, string
    text, System.Collections.Generic.List
    <string> items, int level, System.Drawing.
    RectangleF bounds)
  {
    System.Text.StringBuilder itemText =
      new System.Text.StringBuilder();
    // Each item is formatted on its own, and the joined text is inserted after level and text.
    foreach (string item in items)
    {
      itemText.AppendFormat(
        StringTable.Lookup(
          -823314648),
        item
      );
    }
    body.AppendFormat(
      StringTable.Lookup(
        -823314473),
      level,
      text,
      itemText.ToString());
  }

  public override void
    Draw(System.Drawing.PointF location, string
    text, bool flag, System.Drawing.RectangleF
    bounds)
  {
    // flag is written as 1 or 0, together with bounds.Height.
    body.AppendFormat(
      StringTable.Lookup(
        -823315352),
      bounds.Height,
      System.Convert.ToInt32(flag));
  }

  public override void
    Draw(RenderScope2 scope)
  {
    // Any text info is written first, then the scope's image data with the scope's tag.
    if (scope.GetTextInfo() != null)
    {
      Draw(scope.GetTextInfo().Position,
        scope.GetTextInfo().Text);
    }
    Draw(scope.GetSize(),
      new System.Drawing.PointF(0f, 0f), scope.GetData(), null, scope.GetTag());
  }

  public override string ToString()
  {
    System.Text.StringBuilder result =
      new System.Text.StringBuilder(
        StringTable.Lookup(
          -823315226));
    result.Append(
      StringTable.Lookup(
        -823315274));
    for (int index = 0; index < strings.Count; index++)
    {
      try
      {
        result.AppendFormat(
          StringTable.Lookup(
            -823315290),
          index,
          strings[index]);
      }
      catch (System.
        Exception)
      {
      }
    }
    // The same closing string ends both the string table and the color table.
    result.Append(
      StringTable.Lookup(
        -823263946) +
      System.Environment.NewLine);
    result.Append(
      StringTable.Lookup(
        -823315130));
    foreach (Color2 color in colors)
    {
      // Each color is written as its red, green and blue components, in insertion order, so body
      // indexes line up with it.
      result.AppendFormat(
        StringTable.Lookup(
          -823315088),
        color.GetRed(),
        color.GetGreen(),
        color.GetBlue());
    }
    result.Append(
      StringTable.Lookup(
        -823263946) +
      System.Environment.NewLine);
    result.Append(
      StringTable.Lookup(
        -823315184));
    result.Append(
      System.Environment.NewLine);
    result.Append(body.
      ToString());
    result.Append(
      '}');
    return result.ToString();
  }
}
