/// <summary>
/// Holds two StyleRef values set at construction and exposes them only through getters.
/// </summary>
internal sealed class BxwPair
{
  private StyleRef first;
  private StyleRef second;

  internal BxwPair(StyleRef first, StyleRef second)
  {
    this.first = first;
    this.second = second;
  }

  public StyleRef GetFirst()
  {
    return first;
  }

  public StyleRef GetSecond()
  {
    return second;
  }
}
