using UnityEngine;

/// <summary>
/// Passes every message the engine logs on to OnLogCallback, so any number of listeners can follow the log.
/// </summary>
public static class LogCallback
{
	public static event Application.LogCallback OnLogCallback;

	static LogCallback()
	{
		Application.logMessageReceived += HandleLogMessage;
	}

	private static void HandleLogMessage(string condition, string stackTrace, LogType type)
	{
		if (OnLogCallback != null)
		{
			OnLogCallback(condition, stackTrace, type);
		}
	}
}
