using System;
using System.Collections.Generic;

/// <summary>
/// A parsed path description: its size, stroke flag, fill mode and commands in document order.
/// </summary>
internal sealed class ParseResult
{
  /// <summary>
  /// The width; -1 when the description gives none.
  /// </summary>
  private double width = -1d;
  /// <summary>
  /// The height; -1 when the description gives none.
  /// </summary>
  private double height = -1d;
  /// <summary>
  /// Whether the path is stroked.
  /// </summary>
  private bool stroke = true;
  /// <summary>
  /// The fill mode.
  /// </summary>
  private ValueKind fill = ValueKind.aes;
  /// <summary>
  /// The commands in the order they were read.
  /// </summary>
  private readonly List<ParseNode> commands = new List<ParseNode>();

  /// <summary>
  /// Sets the width.
  /// </summary>
  internal void SetWidth(double value)
  {
    this.width = value;
  }
  /// <summary>
  /// Sets the height.
  /// </summary>
  internal void SetHeight(double value)
  {
    this.height = value;
  }
  /// <summary>
  /// Sets whether the path is stroked.
  /// </summary>
  internal void SetStroked(bool value)
  {
    this.stroke = value;
  }
  /// <summary>
  /// Sets the fill mode.
  /// </summary>
  internal void SetFillRule(ValueKind value)
  {
    this.fill = value;
  }
  /// <summary>
  /// Appends a command.
  /// </summary>
  internal void AddCommand(ParseNode command)
  {
    this.commands.Add(command);
  }
}
