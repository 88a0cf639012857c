// Stand-in for Unity Remote Settings (UnityEngine.RemoteSettings), a plain stand-in for a service
// that is not rebuilt (shared/design.md, "Services that are not rebuilt"): there is no server,
// so no update ever arrives (Updated is never raised) and every read answers the default the code
// passes. Reads and subscriptions are recorded through StandIn.Record.
using System;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		const string Service = "RemoteSettings";

		public delegate void UpdatedEventHandler();

		internal static UpdatedEventHandler updated;

		/// <summary>Kept, but never raised: no remote settings reach the stand-in.</summary>
		public static event UpdatedEventHandler Updated
		{
			add
			{
				updated += value;
				StandIn.Record(Service, "Updated += " + Describe(value) + " (no update will come)");
			}
			remove
			{
				updated -= value;
				StandIn.Record(Service, "Updated -= " + Describe(value));
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			StandIn.Record(Service, "GetString(" + key + ") -> default " + defaultValue);
			return defaultValue;
		}

		static string Describe(Delegate d)
		{
			if (d == null)
			{
				return "null";
			}
			return d.Method.DeclaringType.Name + "." + d.Method.Name;
		}
	}
}
