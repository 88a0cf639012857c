// Part of the stand-ins for outside services (shared/design.md): the one record that every
// plain stand-in (ads, store, sign-in, analytics, Android classes, URLs, screenshots) writes to,
// so the host prints it and tests can read it. Not outside code itself.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class StandIn
	{
		public static readonly List<string> Records = new List<string>();

		// A new launch: the services forget what the last one told them.
		internal static void Reset()
		{
			Records.Clear();
			Social.user = new SocialPlatforms.StandInLocalUser();
			Advertisements.Advertisement.initialized = false;
			Advertisements.Advertisement.ShowCount = 0;
			Purchasing.StandInStore.payNext = false;
			Handheld.activityIndicatorRunning = false;
			RemoteSettings.updated = null;
			GameAnalyticsSDK.GameAnalytics.initialized = false;
		}

		public static void Record(string service, string what)
		{
			string line = "[" + service + "] " + what;
			Records.Add(line);
			Debug.Log(line);
		}
	}
}
