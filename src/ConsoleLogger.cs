/// <summary>
/// Reports both flags as true, and writes each string passed to either setter overload to standard
/// output on its own line.
/// </summary>
internal sealed class ConsoleLogger : ILayoutFlags
{
    public bool IsLocked()
    {
        return true;
    }

    public bool IsVisible()
    {
        return true;
    }

    public void IsLocked(string value)
    {
        System.Console.Out.WriteLine(value);
    }

    public void IsVisible(string value)
    {
        System.Console.Out.WriteLine(value);
    }
}
