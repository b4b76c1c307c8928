/*
 * Declares a sealed internal exception, a kind of FontLoadException, with no state of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Aspose.Xps { internal sealed class CacheException2 : FontLoadException { public CacheException2() {}
/// <summary>
/// Each constructor passes its arguments unchanged to the matching base constructor.
/// </summary>
public CacheException2(string message): base(message) { } public CacheException2(string message, Exception innerException): base(message, innerException) { } public CacheException2(SerializationInfo info, StreamingContext context): base(info, context) { } } }
