/*
 * Builds numbered file paths for output images beside a given output path, and turns relative
 * references into file names under a base URI.
 */
using System;
using System.IO;
using System.Linq;
namespace Aspose.Xps
{
    internal sealed class OutputNamer
    {
        private string directory;
        private string baseUri;
        private string baseName;
        private int counter;
        internal OutputNamer(string outputPath)
        {
            if (outputPath != null)
            {
                directory = System.IO.Path.GetDirectoryName(outputPath);
                baseUri = string.Empty;
                baseName = System.IO.Path.GetFileNameWithoutExtension(outputPath);
                return;
            }
            // A null output path is rejected. Otherwise the directory and the name without
            // extension are kept for NextFileName.
            throw new NotSupportedException(StringTable.Lookup(-823306893));
        }
        internal string NextFileName(ImageFormat2 format)
        {
            // Counter rises first, so the first name uses 1 and each later call gets the next
            // number.
            counter++;
            string fileName = string.Format(StringTable.Lookup(-823306905), (object)baseName, (object)counter, (object)ImageInspector.GetFormatName(format));
            return System.IO.Path.Combine(directory, fileName);
        }
        internal string ResolvePath(string path)
        {
            if (!PathUtil.IsAbsolute(path))
            {
                // A relative path keeps only its file name, dropping any directory parts, before
                // it is combined with baseUri.
                return PathUtil.Combine(baseUri, System.IO.Path.GetFileName(path));
            }
            return path;
        }
    }
}
