// Stand-in for the OneSignal push SDK: one player id for the process, no push token (nothing is
// registered for push), and notifications kept for the host instead of being sent.
using System;
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void IdsAvailable(string playerID, string pushToken);

	static readonly string playerId = Guid.NewGuid().ToString();

	public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate) { inIdsAvailableDelegate?.Invoke(playerId, null); }

	public static void PostNotification(Dictionary<string, object> data) { OneSignalHost.Posted.Add(data); }
}

/// <summary>The host side (not OneSignal API): the notifications posted, in order.</summary>
public static class OneSignalHost
{
	public static readonly List<Dictionary<string, object>> Posted = new List<Dictionary<string, object>>();
}
