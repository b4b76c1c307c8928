/*
 * Writes each encoder from rri with WriteFont and each resource from rrk as raw bytes into the
 * destination folder. It creates the folder if it is missing, but returns before that when both
 * are empty. File names keep only the last part of the key or resource name, and FileMode.Create
 * replaces existing files, so entries that share a last part leave only the one written last.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class FileExporter : ImageLoader
{
    private readonly string destinationFolder;

    internal FileExporter(string destination, string originalFilename) : base(originalFilename)
    {
        destinationFolder = destination;
    }

    internal override void ExportAll()
    {
        if (rri().Count <= 0 && rrk().Count <= 0)
        {
            return;
        }
        if (!Directory.Exists(destinationFolder))
        {
            Directory.CreateDirectory(destinationFolder);
        }
        foreach (KeyValuePair<string, CharacterCodeEncoder> item in rri())
        {
            CharacterCodeEncoder value = item.Value;
            string value2 = Path.Combine(destinationFolder, Path.GetFileName(item.Key));
            using (FileStream fileStream = new FileStream(value2, FileMode.Create))
            {
                value.WriteFont(fileStream, true, false);
            }
        }
        foreach (ResourceEntry3 value4 in rrk().Values)
        {
            using (FileStream fileStream2 = new FileStream(Path.Combine(destinationFolder, Path.GetFileName(value4.GetName())), FileMode.Create))
            {
                fileStream2.Write(value4.GetData(), 0, value4.GetData().Length);
            }
        }
    }
}
