/*
 * Keeps a key and an initialization vector and hands both, with an input and an output buffer, to
 * CipherCore.Encrypt on every Transform call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class BlockTransform
{
	private byte[] key;

	private byte[] iv;

	internal BlockTransform(byte[] key, byte[] iv)
	{
		this.key = key;
		this.iv = iv;
	}

	internal void Transform(byte[] input, byte[] output)
	{
		CipherCore.Encrypt(this.key, this.iv, input, output);
	}
}
