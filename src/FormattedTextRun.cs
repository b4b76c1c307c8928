/// <summary>
/// A text run that carries its own run formatting.
/// </summary>
internal sealed class FormattedTextRun : TextRun
{
    private readonly RunProperties properties;

    public FormattedTextRun(RunProperties properties)
    {
        this.properties = properties;
    }

    /// <summary>
    /// The run's formatting.
    /// </summary>
    public RunProperties GetProperties()
    {
        return properties;
    }
}
