// Stand-in for the protection runtime's storage that XpsDocument.SavePackage asks for on every save
// (PackageSource.GetPackaging().CreateDirectory): the runtime is not part of the sources, so the
// stand-in only keeps the names of the directories asked for; nothing is added to the package.
using System.Collections.Generic;

internal sealed class DynamicPackaging
{
    private readonly Dictionary<string, string> directories = new Dictionary<string, string>();

    internal void CreateDirectory(string name, string path, bool replace)
    {
        if (replace || !directories.ContainsKey(name))
        {
            directories[name] = path;
        }
    }
}
