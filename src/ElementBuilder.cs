/// <summary>
/// The full element the parser reads: the writer element's values plus two more pairs of values.
/// </summary>
internal sealed class ElementBuilder : ElementWriter
{
    private double thirdX;
    private double thirdY;
    private double fourthX;
    private double fourthY;

    public ElementBuilder()
    {
    }

    public void ewb(double value)
    {
        thirdX = value;
    }

    public void ewc(double value)
    {
        thirdY = value;
    }

    public void ewd(double value)
    {
        fourthX = value;
    }

    public void ewe(double value)
    {
        fourthY = value;
    }
}
