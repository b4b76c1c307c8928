/// <summary>
/// Run values held for the runs of a container; a run bound to it reads the values not set on
/// the run itself from here.
/// </summary>
internal sealed class ContainerRunProperties : PropertyBag
{
    public ContainerRunProperties()
    {
    }
}
