/*
 * Holds shared one-character strings for a bullet and a degree sign, each built once as a static
 * read-only field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal static class Symbols
{
	public static readonly string Bullet = char.ToString('∙');

	public static readonly string Degree = char.ToString('°');
}
