/// <summary>
/// The descriptive entries of a Type 1 font program: five texts (the last two are the full and
/// the family name), three numbers and a flag.
/// </summary>
internal sealed class FontDescriptionInfo
{
    private string firstText;
    private string secondText;
    private string thirdText;
    private string fourthText;
    private string fifthText;
    private double firstValue;
    private double secondValue;
    private double thirdValue;
    private bool flag;

    public void SetFirstText(string value)
    {
        firstText = value;
    }

    public void SetSecondText(string value)
    {
        secondText = value;
    }

    public void SetThirdText(string value)
    {
        thirdText = value;
    }

    /// <summary>
    /// The full name.
    /// </summary>
    public string GetFourthText()
    {
        return fourthText;
    }

    public void SetFourthText(string value)
    {
        fourthText = value;
    }

    /// <summary>
    /// The family name.
    /// </summary>
    public string GetFifthText()
    {
        return fifthText;
    }

    public void SetFifthText(string value)
    {
        fifthText = value;
    }

    public void SetFirstValue(double value)
    {
        firstValue = value;
    }

    public void SetSecondValue(double value)
    {
        secondValue = value;
    }

    public void SetThirdValue(double value)
    {
        thirdValue = value;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }
}
