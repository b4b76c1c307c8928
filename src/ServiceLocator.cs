/// <summary>
/// Exposes one shared IEnableable, an EnableSwitch created once by the static constructor.
/// </summary>
internal static class ServiceLocator
{
    private static IEnableable provider;
    static ServiceLocator()
    {
        provider = new EnableSwitch();
    }


    public static IEnableable GetProvider()
    {
        return provider;
    }
}
