using System.IO;

/// <summary>
/// Path helpers for output file names.
/// </summary>
internal static class PathUtil
{
    /// <summary>
    /// A rooted path counts as absolute; a null or empty path does not.
    /// </summary>
    public static bool IsAbsolute(string path)
    {
        return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path);
    }

    /// <summary>
    /// Joins a base and a relative name; an empty base gives the name alone.
    /// </summary>
    public static string Combine(string basePath, string name)
    {
        if (string.IsNullOrEmpty(basePath))
        {
            return name;
        }
        return Path.Combine(basePath, name);
    }
}
