/// <summary>
/// The provider that ServiceLocator hands out: a switch that starts off and is turned on or off by
/// its users.
/// </summary>
internal sealed class EnableSwitch : IEnableable
{
    private bool enabled;

    public bool Enabled()
    {
        return enabled;
    }

    public void Enabled(bool value)
    {
        enabled = value;
    }
}
