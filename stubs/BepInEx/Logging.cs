// Stand-in for BepInEx's logging: each log source writes its lines to the console.
using System;

namespace BepInEx.Logging;

public static class Logger
{
	public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
}

public class ManualLogSource
{
	public ManualLogSource(string sourceName) => SourceName = sourceName;

	public string SourceName { get; }

	public void LogDebug(object data) => Log("Debug", data);

	public void LogInfo(object data) => Log("Info", data);

	public void LogWarning(object data) => Log("Warning", data);

	public void LogError(object data) => Log("Error", data);

	/// <summary>
	/// Writes straight to the console; in BepInEx, log listeners such as the log file receive these
	/// lines.
	/// </summary>
	private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{SourceName,10}] {data}");
}
