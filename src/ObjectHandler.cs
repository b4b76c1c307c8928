using System;
using System.Collections.Generic;
using System.Threading;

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
    if (!this.style.GetPosition().ContainsCodePoint(run.GlyphAt(index).GetGlyph()))
    {
      return false;
    }

    // Didn't find anything?
    if (this.style.GetStyleIndex() == 0)
    {
      return false;
    }

    BinaryHelpers.AccumulateOffsets(this.style.GetStyleRef(), run.GlyphAt(index).GetAdjustments(), run);
    index = index + 1;
    return true;
  }
}
