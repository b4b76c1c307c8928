// Stand-in for the protection runtime's hooks that XpsDocument.StoreDynamicState/LoadDynamicState
// call: method bodies kept in a hidden resource of the original build. That resource is not part of
// the sources and stays hidden (shared/STRINGS.md), so the stand-in has no body to run.
using System.IO;
using System.Reflection;

internal sealed partial class FontResources
{
    private static readonly DynamicMethodHost sharedCache = new DynamicMethodHost();

    internal static DynamicMethodHost GetSharedCache()
    {
        return sharedCache;
    }

    /// <summary>
    /// The resource that holds the protected method bodies; null here, since this build has none.
    /// </summary>
    internal static Stream GetResourceStream()
    {
        return typeof(FontResources).Assembly.GetManifestResourceStream(typeof(DynamicMethodHost).FullName);
    }
}
