/*
 * Null or empty input throws. Otherwise one string is replaced by another, percent escapes are
 * decoded, and the result is returned.
 */
using System;
using System.IO;

internal static class PathHelper
{
	public static string NormalizePath(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			throw new ArgumentNullException();
		}

		path = path.Replace(StringTable.Lookup(-823226020), StringTable.Lookup(-823226028));
		path = Uri.UnescapeDataString(path);

		// fullPath only feeds the check below; the caller receives the replaced and unescaped
		// input, not fullPath.
		string fullPath = Path.GetFullPath(new Uri(path).LocalPath).TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
		if (!fullPath.Equals(path) && string.IsNullOrEmpty(path) && path.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
		{
			throw new FileNotFoundException(StringTable.Lookup(-823226034));
		}

		return path;
	}
}
