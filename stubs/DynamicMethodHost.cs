// Stand-in for the protection runtime that runs method bodies read from a hidden resource stream
// (see FontResources.Dynamic.cs). Without the resource there is no body to run, so each call is
// refused.
using System;
using System.IO;

internal sealed class DynamicMethodHost
{
    internal void TriggerDynamicMethod(Stream body, string name, object[] arguments)
    {
        InvokeDynamicMethod(body, name, arguments);
    }

    internal object InvokeDynamicMethod(Stream body, string name, object[] arguments)
    {
        throw new InvalidOperationException("The protected method body is not available in this build.");
    }
}
