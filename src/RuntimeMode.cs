/// <summary>
/// Where the library runs: an interactive desktop session, or a service without a desktop.
/// </summary>
internal enum RuntimeMode
{
    Desktop,
    Service
}
