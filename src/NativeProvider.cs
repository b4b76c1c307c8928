using System;
using System.Collections.Generic;
using System.Threading;

internal static class NativeProvider
{
  /// <summary>
  /// Creates the default provider.
  /// </summary>
  /// <returns></returns>
  public static IByteStore CreateDefault()
  {
    return TryCreateNative() ?? new ManagedByteStore();
  }
  /// <summary>
  /// Helper function to create the native provider.
  /// </summary>
  /// <returns></returns>
  private static IByteStore TryCreateNative()
  {
    try
    {
      NativeByteStore temp = new NativeByteStore();
      if (!IsWorking(temp))
      {
        temp.Dispose();
        return null;
      }
      return temp;
    }
    catch (Exception exception) when (!IsCritical(exception))
    {
      // Cannot use the native provider, use the fallback instead.
      return null;
    }
  }

  /// <summary>
  /// Determines whether the specified exception is critical.
  /// </summary>
  /// <param name="exception">Exception to check.</param>
  /// <returns>True if the exception is critical.</returns>
  private static bool IsCritical(Exception exception)
  {
    return (exception is ThreadAbortException || exception is ThreadInterruptedException);
  }

  /// <summary>
  /// Determines whether the specified provider stores and clears values correctly.
  /// </summary>
  /// <param name="provider">Provider to test.</param>
  /// <returns>True if the specified provider works; otherwise, false.</returns>
  private static bool IsWorking(IByteStore provider)
  {
    byte[] testValues = { 0, 130, 255 };
    for (int i = 0; i < testValues.Length; i++)
    {
      byte value = testValues[i];
      provider.SetValue(i, ref value);
    }

    // Check the number of stored values
    if (provider.GetCount() != testValues.Length)
    {
      return false;
    }

    // First, test the consistency of the stored values.
    for (int i = 0; i < testValues.Length; i++)
    {
      byte tempQuad;
      provider.GetValue(i, out tempQuad);
      if (tempQuad != testValues[i])
      {
      return false;
      }
    }

    provider.Clear();
    if (provider.GetCount() != 0)
    {
      return false;
    }

    return true;
  }


}
