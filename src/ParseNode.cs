using System;

/// <summary>
/// One command of a parsed path description (see <see cref="ConfigParser"/>).
/// </summary>
internal abstract class ParseNode
{
}
