/// <summary>
/// The private entries of a Type 1 font program: the names of its binary-data procedures, the
/// hinting zones and stems, the subroutines and the number of random bytes that open every
/// encrypted charstring.
/// </summary>
internal sealed class PrivateSettings
{
    private ColorPalette palette;
    private string firstText;
    private string secondText;
    private string thirdText;
    private string fourthText;
    private string fifthText;
    private string sixthText;
    private string seventhText;
    private string eighthText;
    private double[] firstValues;
    private double[] secondValues;
    private double[] thirdValues;
    private double[] fourthValues;
    private double scale;
    private int firstCount;
    private int secondCount;
    private int thirdCount;
    private int fourthCount;
    /// <summary>
    /// The skip length; 4 until the program gives another, as the Type 1 format prescribes.
    /// </summary>
    private int fifthCount = 4;
    private bool flag;

    /// <summary>
    /// The subroutines.
    /// </summary>
    public ColorPalette GetPalette()
    {
        return palette;
    }

    public void SetPalette(ColorPalette value)
    {
        palette = value;
    }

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

    public void SetFourthText(string value)
    {
        fourthText = value;
    }

    public void SetFifthText(string value)
    {
        fifthText = value;
    }

    public void SetSixthText(string value)
    {
        sixthText = value;
    }

    public void SetSeventhText(string value)
    {
        seventhText = value;
    }

    public void SetEighthText(string value)
    {
        eighthText = value;
    }

    public void SetFirstValues(double[] value)
    {
        firstValues = value;
    }

    public void SetSecondValues(double[] value)
    {
        secondValues = value;
    }

    public void SetThirdValues(double[] value)
    {
        thirdValues = value;
    }

    public void SetFourthValues(double[] value)
    {
        fourthValues = value;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public void SetFirstCount(int value)
    {
        firstCount = value;
    }

    public void SetSecondCount(int value)
    {
        secondCount = value;
    }

    public void SetThirdCount(int value)
    {
        thirdCount = value;
    }

    public void SetFourthCount(int value)
    {
        fourthCount = value;
    }

    public void SetFifthCount(int value)
    {
        fifthCount = value;
    }

    /// <summary>
    /// How many leading bytes of a decrypted charstring are random and skipped; a negative count
    /// means the charstrings are not encrypted.
    /// </summary>
    public int GetSkipLength()
    {
        return fifthCount;
    }

    public void SetFlag(bool value)
    {
        flag = value;
    }
}
