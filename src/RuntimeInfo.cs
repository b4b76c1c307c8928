using System;

/// <summary>
/// Tells whether window-based GDI+ objects may be created in this process.
/// </summary>
internal static class RuntimeInfo
{
    /// <summary>
    /// Desktop only for an interactive session on Windows; anywhere else (services, other
    /// platforms, where no window system may be present) the mode is Service.
    /// </summary>
    public static RuntimeMode GetMode()
    {
        bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        return windows && Environment.UserInteractive ? RuntimeMode.Desktop : RuntimeMode.Service;
    }
}
