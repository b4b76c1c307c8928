using System;
using System.Diagnostics;

/// <summary>
/// The library's logger: writes each message, and the exception that goes with it, to the trace
/// listeners.
/// </summary>
internal sealed class TraceLogger
{
    public TraceLogger()
    {
    }

    public void Log(string message)
    {
        Trace.WriteLine(message);
    }

    public void Log(string message, Exception exception)
    {
        Trace.WriteLine(message);
        if (exception != null)
        {
            Trace.WriteLine(exception.ToString());
        }
    }
}
