// Stand-in for the OneSignal push SDK: one player id for the process, no push token (nothing is
// registered for push), notifications kept for the host instead of being sent, and received notes
// handed by the host to the handler given to Init.
using System;
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void IdsAvailable(string playerID, string pushToken);
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	internal static NotificationReceived received;

	static readonly string playerId = Guid.NewGuid().ToString();

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate) { received = inNotificationDelegate; }

	public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate) { inIdsAvailableDelegate?.Invoke(playerId, null); }

	public static void PostNotification(Dictionary<string, object> data) { OneSignalHost.Posted.Add(data); }
}

/// <summary>The host side (not OneSignal API): the notifications posted, in order, and the push service's delivery.</summary>
public static class OneSignalHost
{
	public static readonly List<Dictionary<string, object>> Posted = new List<Dictionary<string, object>>();

	/// <summary>A note arrives, the app in front or not, as the push service would deliver it.</summary>
	public static void Receive(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		OneSignal.received?.Invoke(message, additionalData, isActive);
	}
}
