/// <summary>
/// A value made of two numbers.
/// </summary>
internal interface IDoublePair
{
    double GetFirst();

    double GetSecond();
}
