using System;
using System.IO;
using System.Reflection;
using System.Xml;

/// <summary>
/// Reads a licence and checks it. The check needs the product's verification key, and this build
/// holds none, so every licence read is refused: the library stays in evaluation mode and saved
/// documents keep the evaluation watermark.
/// </summary>
internal sealed class LicenseLoader
{
    internal LicenseLoader()
    {
    }

    /// <summary>
    /// Reads the licence of the given name: from the file of that name (as given, or beside the
    /// library), or from the caller's embedded resource whose name ends with it. An embedded
    /// licence is looked for among the resources first.
    /// </summary>
    internal void opi(string licenseName, Assembly caller, bool embedded)
    {
        Stream stream = embedded
            ? (OpenResource(licenseName, caller) ?? OpenFile(licenseName))
            : (OpenFile(licenseName) ?? OpenResource(licenseName, caller));
        if (stream == null)
        {
            throw new FileNotFoundException("The licence was found neither as a file nor as an embedded resource.", licenseName);
        }

        using (stream)
        {
            opi(stream);
        }
    }

    /// <summary>
    /// Reads the licence document from the stream and checks its signature.
    /// </summary>
    internal void opi(Stream stream)
    {
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        try
        {
            document.Load(stream);
        }
        catch (XmlException e)
        {
            throw new InvalidOperationException("The licence is not a well-formed licence document.", e);
        }

        Verify(document);
    }

    /// <summary>
    /// A licence is accepted only when its signature verifies against the product's key. No key
    /// exists for this build, so no licence verifies.
    /// </summary>
    private static void Verify(XmlDocument document)
    {
        if (document.DocumentElement == null)
        {
            throw new InvalidOperationException("The licence document is empty.");
        }

        throw new InvalidOperationException("The licence cannot be verified: this build holds no licence verification key. The library stays in evaluation mode.");
    }

    private static Stream OpenFile(string licenseName)
    {
        if (File.Exists(licenseName))
        {
            return File.OpenRead(licenseName);
        }

        string directory = Path.GetDirectoryName(typeof(LicenseLoader).Assembly.Location);
        if (!string.IsNullOrEmpty(directory) && !Path.IsPathRooted(licenseName))
        {
            string besideLibrary = Path.Combine(directory, licenseName);
            if (File.Exists(besideLibrary))
            {
                return File.OpenRead(besideLibrary);
            }
        }

        return null;
    }

    private static Stream OpenResource(string licenseName, Assembly caller)
    {
        if (caller == null)
        {
            return null;
        }

        string fileName = Path.GetFileName(licenseName);
        foreach (string resource in caller.GetManifestResourceNames())
        {
            if (resource.EndsWith(fileName, StringComparison.OrdinalIgnoreCase))
            {
                return caller.GetManifestResourceStream(resource);
            }
        }

        return null;
    }
}
