/// <summary>
/// Log accepts a message and discards it; the class keeps no state.
/// </summary>
internal sealed class NoOpLogger
{
	public NoOpLogger() { }

	internal static void Log(string message)
	{
	}
}
