using System;
using System.Collections.Generic;

/// <summary>
/// The process-wide host of the library: gives the shared logger and the settings that collect
/// warnings (exceptions the library recovered from instead of throwing).
/// </summary>
internal sealed class AppHost
{
    private static readonly AppHost current = new AppHost();

    private readonly Logging logging = new Logging();
    private readonly HostSettings settings = new HostSettings();

    private AppHost()
    {
    }

    public static AppHost Current()
    {
        return current;
    }

    /// <summary>
    /// The same as <see cref="Current"/>.
    /// </summary>
    public static AppHost hkd()
    {
        return current;
    }

    /// <summary>
    /// The logging services of the host.
    /// </summary>
    public Logging LoggingServices()
    {
        return logging;
    }

    public HostSettings Settings()
    {
        return settings;
    }

    internal sealed class Logging
    {
        private readonly TraceLogger logger = new TraceLogger();

        /// <summary>
        /// The shared logger.
        /// </summary>
        public TraceLogger Logger()
        {
            return logger;
        }
    }

    internal sealed class HostSettings
    {
        private readonly List<Exception> warnings = new List<Exception>();

        /// <summary>
        /// Exceptions recorded as warnings; callers add to it.
        /// </summary>
        public IList<Exception> Warnings()
        {
            return warnings;
        }
    }
}
