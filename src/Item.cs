using System.Collections.Generic;

/// <summary>
/// The hint edges of one figure; outline elements keep the figure they belong to as their owner.
/// </summary>
internal sealed class Item : List<OutlineElement>
{
}
