/// <summary>
/// A named formula: the name under which a value is known and the calculator that works it out.
/// </summary>
internal sealed class NamedFormula
{
    private readonly string name;
    private readonly IScoreCalculator formula;

    public NamedFormula(string name, IScoreCalculator formula)
    {
        this.name = name;
        this.formula = formula;
    }
}
