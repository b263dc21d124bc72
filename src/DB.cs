using UnityEngine;

/// <summary>
/// Debug log by channel, one channel for each developer's messages.
/// </summary>
public static class DB
{
	public const string Evteno = "Evteno";
	public const string Welvavel = "Welvavel";

	public static void Log(string channel, string text)
	{
		Debug.Log("[" + channel + "] " + text);
	}
}
