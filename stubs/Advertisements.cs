// Stand-in for Unity Ads (UnityEngine.Advertisements), a plain stand-in for a service that is not
// rebuilt (shared/design.md, "Services that are not rebuilt"): it initialises, is ready once
// initialised, and every Show answers Finished through the callback at once. Every call is
// recorded through StandIn.Record.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		const string Service = "Ads";

		internal static bool initialized;

		/// <summary>How many ads were shown; tests read and reset it.</summary>
		public static int ShowCount;

		public static bool isInitialized
		{
			get { return initialized; }
		}

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string gameId)
		{
			initialized = true;
			StandIn.Record(Service, "Initialize(" + gameId + ")");
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowCount++;
			StandIn.Record(Service, "Show(" + placementId + ") -> Finished" + (initialized ? "" : " (before Initialize)"));
			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
