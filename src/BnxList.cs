/// <summary>
/// Typed list of ResultPair items that adds no members of its own.
/// </summary>
internal sealed class BnxList: System.Collections.Generic.List<ResultPair>
{
  internal BnxList()
  {
  }
}
