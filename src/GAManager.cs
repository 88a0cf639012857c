/*
 * Forwards analytics calls to the GameAnalytics SDK through a lazily created singleton that is a
 * plain class rather than a component, so it needs no scene object. Each method passes its
 * arguments straight to the matching GameAnalytics call.
 */
using GameAnalyticsSDK;

public class GAManager {

	static GAManager _instance;
	public string tutorialString = string.Empty;
	public string gameFlowString = string.Empty;

	public static GAManager instance {
		get {
			// The object is created on first access, and every later read returns that same
			// object.
			if (_instance == null) {
				_instance = new GAManager ();
			}
			return _instance;
		}
	}

	public void BussinessEvent (string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
		GameAnalytics.NewBusinessEventGooglePlay (currency, amount, itemType, itemId, cartType, receipt, signature);
	}

	public void ResourceEvent (GAResourceFlowType flowtype, string currency, float amount, string itemType, string itemId) {
		GameAnalytics.NewResourceEvent (flowtype, currency, amount, itemType, itemId);
	}

	public void ProgressionEvent (GAProgressionStatus status, string progression1, string progression2) {
		GameAnalytics.NewProgressionEvent (status, progression1, progression2);
	}

	/// <summary>
	/// Overload that takes an int score in place of a second progression string.
	/// </summary>
	public void ProgressionEvent (GAProgressionStatus status, string progression1, int score) {
		GameAnalytics.NewProgressionEvent (status, progression1, score);
	}

	public void DesignEvent (string eventString) {
		GameAnalytics.NewDesignEvent (eventString);
	}
}
