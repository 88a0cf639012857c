// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics), a plain stand-in for a
// service that is not rebuilt (shared/design.md, "Services that are not rebuilt"): nothing is
// sent anywhere; every event is recorded, with all its fields, through StandIn.Record. The
// SDK's own enums are in GameAnalyticsSDK/GAEnums.cs beside this file.
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GameAnalytics
	{
		const string Service = "GameAnalytics";

		internal static bool initialized;

		public static void Initialize()
		{
			initialized = true;
			StandIn.Record(Service, "Initialize");
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			StandIn.Record(Service, Prefix() + "Business(GooglePlay) currency=" + currency + " amount=" + amount
				+ " itemType=" + itemType + " itemId=" + itemId + " cartType=" + cartType
				+ " receipt=" + receipt + " signature=" + signature);
		}

		public static void NewDesignEvent(string eventName)
		{
			StandIn.Record(Service, Prefix() + "Design " + eventName);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, int score)
		{
			StandIn.Record(Service, Prefix() + "Progression " + progressionStatus + " " + progression01 + " score=" + score);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
		{
			StandIn.Record(Service, Prefix() + "Progression " + progressionStatus + " " + progression01 + ":" + progression02);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
		{
			StandIn.Record(Service, Prefix() + "Progression " + progressionStatus + " " + progression01 + ":" + progression02 + " score=" + score);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			StandIn.Record(Service, Prefix() + "Resource " + flowType + " currency=" + currency
				+ " amount=" + amount.ToString(CultureInfo.InvariantCulture) + " itemType=" + itemType + " itemId=" + itemId);
		}

		/// <summary>The SDK drops events sent before Initialize; the stand-in records them, marked.</summary>
		static string Prefix()
		{
			return initialized ? "" : "(before Initialize) ";
		}
	}
}
