// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms), a plain
// stand-in for a service that is not rebuilt (shared/design.md, "Services that are not rebuilt"):
// sign-in gives a local user at once, and achievement progress is recorded and logged through
// StandIn.Record; every report answers success.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	internal class StandInLocalUser : ILocalUser
	{
		bool signedIn;

		public string userName
		{
			get { return "Player"; }
		}

		public bool authenticated
		{
			get { return signedIn; }
		}

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			StandIn.Record(Social.Service, "Authenticate -> true (local user " + userName + ")");
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal const string Service = "Social";

		internal static StandInLocalUser user = new StandInLocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			StandIn.Record(Service, "ReportProgress(" + achievementID + ", " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}
