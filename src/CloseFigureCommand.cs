using System;

/// <summary>
/// Command that closes the current figure; it carries no values.
/// </summary>
internal sealed class CloseFigureCommand : ParseNode
{
}
