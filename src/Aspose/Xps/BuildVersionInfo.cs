/*
 * Compile-time constants giving the product name and its assembly and file version strings.
 */
namespace Aspose.Xps
{
	public sealed class BuildVersionInfo
	{
		public const string AssemblyVersion = "19.4";
		public const string Product = "Aspose.XPS";
		public const string FileVersion = "19.4";
	}
}
