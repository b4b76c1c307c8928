using System;

/// <summary>
/// Base of the option holders.
/// </summary>
internal abstract class OptionBase
{
}
