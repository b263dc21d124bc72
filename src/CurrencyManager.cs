using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Pays credits into the saved balance, and reads the time from a network time source so the
/// hourly bonus cannot be had by changing the device's clock.
/// </summary>
public class CurrencyManager : MonoBehaviour
{
	public static CurrencyManager Instance;

	/// <summary>
	/// The daytime service (host:port) that GetNistTime asks.
	/// </summary>
	public static string timeServer = "time.nist.gov:13";

	void Awake()
	{
		Instance = this;
	}

	public void Deposit(int amount)
	{
		SaveGameHandler.instance.IncrementMoney(amount);
		SaveGameHandler.instance.SaveLocal();
	}

	/// <summary>
	/// Pays the hourly bonus and asks for a push note when the next one is ready.
	/// </summary>
	public void hourBonus(int amount)
	{
		Deposit(amount);
		NotificationHandler.Instance.SendBounusNotice();
	}

	/// <summary>
	/// The local time from the server's line "MJD YY-MM-DD HH:MM:SS ... UTC(NIST) *"; null when it
	/// cannot be had, so its text is empty.
	/// </summary>
	public static DateTime? GetNistTime()
	{
		try
		{
			string[] address = timeServer.Split(':');
			using (TcpClient client = new TcpClient())
			{
				if (!client.ConnectAsync(address[0], int.Parse(address[1])).Wait(3000))
				{
					return null;
				}
				client.ReceiveTimeout = 3000;
				string[] fields = new StreamReader(client.GetStream()).ReadToEnd().Trim().Split(' ');
				DateTime utc = DateTime.ParseExact("20" + fields[1] + " " + fields[2], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
				return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("Network time failed: " + e.Message);
			return null;
		}
	}
}
