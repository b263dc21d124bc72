// Stand-in for the in-house MoreGamers banner SDK: a banner request answers at once with a blank
// image of the banner's size and the host's click link, or fails when the host has no banner.
using System;
using MG;
using MG.Enums;
using MG.Events;
using UnityEngine;

namespace MG.Enums
{
	public enum BannerSize { MEDIUM_RECT }
}

namespace MG.Events
{
	public class EventBannerArgs : EventArgs
	{
		internal EventBannerArgs(string clickURL, Texture2D image) { ClickURL = clickURL; Image = image; }

		public string ClickURL { get; }
		public Texture2D Image { get; }
	}
}

namespace MG.Utils
{
	public static class Singleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

namespace MG
{
	/// <summary>The host side (not the SDK's API): whether a banner is available and where it links.</summary>
	public static class BannerHost
	{
		public static bool Available = true;
		public static string ClickUrl = "http://www.moregamers.example";

		public static void Reset()
		{
			Available = true;
			ClickUrl = "http://www.moregamers.example";
		}
	}
}

public class MoreGamers
{
	public static event EventHandler<EventBannerArgs> OnBannerReceived;
	public static event EventHandler OnBannerFailedToLoad;

	public void banner(BannerSize size)
	{
		if (!BannerHost.Available) { OnBannerFailedToLoad?.Invoke(this, EventArgs.Empty); return; }
		Texture2D image = new Texture2D(300, 250);
		OnBannerReceived?.Invoke(this, new EventBannerArgs(BannerHost.ClickUrl, image));
	}
}
