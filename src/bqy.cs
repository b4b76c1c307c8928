/// <summary>
/// A value made of two numbers.
/// </summary>
internal interface bqy
{
    double GetFirst();

    double GetSecond();
}
