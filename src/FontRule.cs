using System.Collections.Generic;

/// <summary>
/// A rule of a font registry: writes what it sets up, looking up the text positions it refers to
/// by name or by number (numbers are keyed by their decimal string).
/// </summary>
internal abstract class FontRule
{
    internal abstract void Apply(ContentWriter writer, Dictionary<string, TextPosition> namedPositions, Dictionary<string, TextPosition> numberedPositions);
}
