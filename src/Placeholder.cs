/*
 * Declares a class with no state, whose parameterless constructor does nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class Placeholder
{
	public Placeholder()
	{
	}
}
