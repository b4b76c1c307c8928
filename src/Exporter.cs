/// <summary>
/// An entry that writes itself through a formatter.
/// </summary>
internal abstract class Exporter
{
    public abstract void Write(NumberFormatter writer);
}
