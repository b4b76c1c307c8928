/*
 * Loads a state object from a document and unpacks it. GetTag returns null for a null document.
 * UnwrapValue yields the holder's kind, and UnwrapBytes its byte array. A holder counts only when
 * its hash code, xored with three fixed constants, equals its Index; otherwise the results are
 * None and null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal static class XpsTagReader
{
	public static object GetTag(XpsDocument document)
	{
		object result = null;
		if (document != null)
		{
			result = document.LoadDynamicState();
		}
		return result;
	}

	public static ObjectKind GetValue(XpsDocument document)
	{
		return UnwrapValue(GetTag(document));
	}

	public static ObjectKind UnwrapValue(object value)
	{
		ObjectKind result = ObjectKind.None;
		ValueHolder holder = value as ValueHolder;
		if (holder != null && (holder.GetHashCode() ^ 123593839 ^ 4631425 ^ 14722948) == holder.Index)
		{
			result = (ObjectKind)holder.First;
		}
		return result;
	}

	public static BytePayload UnwrapBytes(object value)
	{
		ValueHolder holder = value as ValueHolder;
		BytePayload result = null;
		if (holder != null && (holder.GetHashCode() ^ 123593839 ^ 4631425 ^ 14722948) == holder.Index)
		{
			object[] array = holder.Second as object[];
			ObjectKind kind = (ObjectKind)holder.First;
			// Bytes come back only for kind ByteArray with a non-empty array whose first item is a
			// byte array; any later items are ignored.
			if (array != null && array.Length != 0 && kind == ObjectKind.ByteArray && array[0] is byte[])
			{
				result = new BytePayload();
				result.Bytes = (byte[])array[0];
			}
		}
		return result;
	}
}
