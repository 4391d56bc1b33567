/// <summary>
/// Prints a message to the console, prefixed with the local HH:mm:ss time.
/// </summary>
public static class Log
{
	public static void Line(object message)
	{
		Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] {message}");
	}
}
