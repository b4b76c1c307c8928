/*
 * Applies a license either from a name or from a stream, creating a fresh LicenseLoader for each
 * call and rejecting null input first.
 */
using System;
using System.IO;
using System.Reflection;

namespace Aspose.Xps
{
    public class License
    {
        /// <summary>
        /// Only the name-based overload passes this flag to the loader; the stream overload ignores
        /// it.
        /// </summary>
        private bool embedded;

        public bool Embedded
        {
            get
            {
                return this.embedded;
            }
            set
            {
                this.embedded = value;
            }
        }

        /// <summary>
        /// Assembly.GetCallingAssembly is read here so the loader receives the assembly that called
        /// SetLicense rather than this library's own.
        /// </summary>
        public void SetLicense(string licenseName)
        {
            if (licenseName == null)
            {
                throw new ArgumentNullException(StringTable.Lookup(-823227953));
            }
            LicenseLoader loader = new LicenseLoader();
            loader.opi(licenseName, Assembly.GetCallingAssembly(), this.Embedded);
        }

        /// <summary>
        /// A non-null stream is handed unchanged to the loader, which decides how it is read.
        /// </summary>
        public void SetLicense(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(StringTable.Lookup(-823227968));
            }
            LicenseLoader loader = new LicenseLoader();
            loader.opi(stream);
        }
    }
}
