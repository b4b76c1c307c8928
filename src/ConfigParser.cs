/*
 * Reads one geometry element from a TokenReader2 into a ParseResult. Parse checks the current
 * element's name, then ParseCommands reads the size, stroke and fill attributes and walks the
 * children. Each recognised child becomes a command through one of the helper methods, and any
 * other child is skipped. The reader and the result sit in fields that the helpers share.
 */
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
    // Width and height fall back to -1 when the attribute is missing, and the stroked flag falls
    // back to true.
    result.SetWidth(reader.GetDoubleAttribute(StringTable.Lookup(-823288177), -1d));

    result.SetHeight(reader.GetDoubleAttribute(StringTable.Lookup(-823288313), -1d));

    result.SetStroked(reader.GetBooleanAttribute(StringTable.Lookup(-823302960), true));

    result.SetFillRule(ParseFillRule());

    // Each child is compared against six names in turn, and the first match builds a command.
    // Commands are added in document order, and any other child is skipped whole with SkipElement.
    while (reader.MoveToNextChild(StringTable.Lookup(-823321329)))
    {
      string name = reader.GetLocalName();
      if (name == StringTable.Lookup(-823302969))
      {
        result.AddCommand(ParseCloseFigure());
      }
      else if (name == StringTable.Lookup(-823302917))
      {
        result.AddCommand(ParsePolygon());
      }
      else if (name == StringTable.Lookup(-823302932))
      {
        result.AddCommand(ParseEllipse());
      }
      else if (name == StringTable.Lookup(-823302941))
      {
        result.AddCommand(ParseRectangle());
      }
      else if (name == StringTable.Lookup(-823303017))
      {
        result.AddCommand(ParsePath());
      }
      else if (name == StringTable.Lookup(-823303034))
      {
        result.AddCommand(ParsePsPath());
      }
      else
      {
        reader.SkipElement();
      }
    }
  }
  /// <summary>
  /// Parses the fillrule.
  /// </summary>
  /// <returns></returns>
  private ValueKind ParseFillRule()
  {
    // The attribute text is compared with six names in turn, and the first match picks the
    // ValueKind; text matching none of them ends at aes, the same value the fifth comparison
    // gives.
    string b = this.reader.GetStringAttribute(StringTable.Lookup(-823302986), string.Empty);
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
    // Only the first two point children fill the array and later ones are skipped; with fewer than
    // two, the remaining slots stay null when the array reaches QuadraticBezierCommand.
    NameValuePair[] points = new NameValuePair[2];
    int count = 0;
    while (this.reader.MoveToNextChild(StringTable.Lookup(-823303034)))
    {
      string name = this.reader.GetLocalName();
      if (name == StringTable.Lookup(-823302814))
      {
        if (count < points.Length)
        {
          points[count] = this.ParsePoint();
          count++;
        }
        else
        {
          this.reader.SkipElement();
        }
      }
      else
      {
        this.reader.SkipElement();
      }
    }

    return new QuadraticBezierCommand(points);
  }
  /// <summary>
  /// Parses the path.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParsePath()
  {
    // Works like the two-point case but with room for three points, which go to
    // CubicBezierCommand; unused slots stay null.
    NameValuePair[] points = new NameValuePair[3];
    int count = 0;
    while (this.reader.MoveToNextChild(StringTable.Lookup(-823303017)))
    {
      string name = this.reader.GetLocalName();
      if (name == StringTable.Lookup(-823302814))
      {
        if (count < points.Length)
        {
          points[count] = this.ParsePoint();
          count++;
        }
        else
        {
          this.reader.SkipElement();
        }
      }
      else
      {
        this.reader.SkipElement();
      }
    }

    return new CubicBezierCommand(points);
  }
  /// <summary>
  /// Parses the rectangle.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParseRectangle()
  {
    ArcCommand rectangle = new ArcCommand();

    // Four attributes are read unparsed, each defaulting to empty text. The first two are wrapped
    // as PathCoordinate and the last two as PathAngle, and each goes to the SetFirst or SetSecond
    // overload that takes its type.
    rectangle.SetFirst(new PathCoordinate(this.reader.GetStringAttribute(StringTable.Lookup(-823302891), string.Empty)));
    rectangle.SetSecond(new PathCoordinate(this.reader.GetStringAttribute(StringTable.Lookup(-823302900), string.Empty)));
    rectangle.SetFirst(new PathAngle(this.reader.GetStringAttribute(StringTable.Lookup(-823302905), string.Empty)));
    rectangle.SetSecond(new PathAngle(this.reader.GetStringAttribute(StringTable.Lookup(-823302853), string.Empty)));

    return rectangle;
  }

  /// <summary>
  /// Parses the close figure.
  /// </summary>
  /// <returns></returns>
  private static ParseNode ParseCloseFigure()
  {
    return new CloseFigureCommand();
  }
  /// <summary>
  /// Parses the polygon.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParsePolygon()
  {
    // Unlike the curve cases, every point child is kept in order, with no upper count.
    PointListCommand polygon = new PointListCommand();

    while (this.reader.MoveToNextChild(StringTable.Lookup(-823302917)))
    {
      string name = this.reader.GetLocalName();
      if (name == StringTable.Lookup(-823302814))
      {
        polygon.AddPoint(this.ParsePoint());
      }
      else
      {
        this.reader.SkipElement();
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
    if (this.reader.GetLocalName() != StringTable.Lookup(-823302814))
    {
      // Every caller in this class checks the point name before calling, so the throw only guards
      // a call made on another element.
      throw new System.InvalidOperationException(StringTable.Lookup(-823302865));
    }

    // Coordinates stay as strings, and an absent x or y becomes empty text rather than a number.
    string x = this.reader.GetStringAttribute(StringTable.Lookup(-823288305), string.Empty);
    string y = this.reader.GetStringAttribute(StringTable.Lookup(-823288297), string.Empty);

    return new NameValuePair(x, y);
  }
  /// <summary>
  /// Parses the ellipse.
  /// </summary>
  /// <returns></returns>
  private ParseNode ParseEllipse()
  {
    // Only the first point child is used, because the method returns right after it and later
    // children are not visited by this loop. With no point child, the command is returned without
    // SetPoint being called.
    SinglePointCommand ellipse = new SinglePointCommand();
    while (this.reader.MoveToNextChild(StringTable.Lookup(-823302932)))
    {
      string name = this.reader.GetLocalName();
      if (name == StringTable.Lookup(-823302814))
      {
        ellipse.SetPoint(this.ParsePoint());

        return ellipse;
      }
      this.reader.SkipElement();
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
    // Returns null and reads nothing when the reader is not on the expected root element.
    if (reader.GetLocalName() != StringTable.Lookup(-823321329))
    {
      return null;
    }

    // Both fields are replaced on every call and shared by the helpers, so an instance handles one
    // parse at a time.
    this.reader = reader;
    this.result = new ParseResult();

    //  Parse the path data.
    this.ParseCommands();

    return this.result;
  }
}
