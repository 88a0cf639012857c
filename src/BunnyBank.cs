/*
 * Add methods read the saved value, write the new sum and then raise an event so UI listeners
 * refresh. Lives added by AddToBunniesBank raise onBunnyAddEvent, and lives removed by
 * ReduceToBunniesBank raise nothing. Coin changes raise OnCoinsUpdated, and coin reductions also
 * report an analytics sink. REWARD_BUNNY_COUNT_TOTAL is shared state that other screens read to
 * show the last reward.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Static bank of lives and coins kept in ObscuredPrefs; while ads are unlocked the lives read as 100.
/// </summary>
public class BunnyBank {

	//Reward members
	public static int INITIAL_BUNNY_COUNT = 5;
	public static int REWARD_BUNNY_COUNT_BASE = 5;
	/// <summary>
	/// Holds the amount of the most recent lives reward. AddToBunniesBank overwrites it, and
	/// NumberIncrement and RewardPanel read it to show the "+N" gain.
	/// </summary>
	public static int REWARD_BUNNY_COUNT_TOTAL = 0;

	public static int REWARD_VIRTUAL_CURRENCY_BASE = 5;
	public static int REWARD_VIRTUAL_CURRENCY_BASE_MG = 2;
	public static int REWARD_VIRTUAL_CURRENCY_MULTIPLYER = 4;
	public static int CURRENT_BUNNY_COUNT;
	public static int CURRENCY_TO_BUNNY_RATE = 35;
	public static int INITIAL_VIRTUAL_CURRENCY_COUNT = 0;

	/// <summary>
	/// Save keys for both balances. Changing a key string orphans saved progress, and reads fall
	/// back to the INITIAL_ defaults.
	/// </summary>
	static string CURRENT_BUNNY_COUNT_KEY = "CURRENT_BUNNY_COUNT_KEY";
	static string CURRENT_VIRTUAL_CURRENCY_KEY = "CURRENT_VIRTUAL_CURRENCY_KEY";

	public delegate void onBunnyAdd();
	public static event onBunnyAdd onBunnyAddEvent;


	public delegate void CoinsActions();
	public static event CoinsActions OnCoinsUpdated;

	public static int GetBunnyCount()
	{
		// With the unlock flag set the bank reads 100 (shown as infinite); adding and reducing still
		// work on the saved count.
		if (AdsManager.isAdUnlock == 0)
		{
			// A fresh install has no saved key, so the default gives INITIAL_BUNNY_COUNT (5)
			// lives.
			int bunny_count = ObscuredPrefs.GetInt(CURRENT_BUNNY_COUNT_KEY, INITIAL_BUNNY_COUNT);
			return bunny_count;
		}
		else
		{
			return 100;
		}
	}

	public static void AddToBunniesBank(int reward) 
	{
		
		REWARD_BUNNY_COUNT_TOTAL = reward;
		// Reads with the same default as GetBunnyCount, so a reward of 3 on a fresh install saves
		// 5 + 3 = 8. The 100 returned while unlocked plays no part here.
		ObscuredPrefs.SetInt(CURRENT_BUNNY_COUNT_KEY, ObscuredPrefs.GetInt(CURRENT_BUNNY_COUNT_KEY, INITIAL_BUNNY_COUNT) + REWARD_BUNNY_COUNT_TOTAL);


		// Raised only after the new count is saved, so listeners read the updated value.
		if (onBunnyAddEvent != null)
		{
			onBunnyAddEvent();
		}
	}

	public static void ReduceToBunniesBank(int n) 
	{
		// Example: with 2 lives saved and n = 5, this writes -3 and the next step clamps it to 0.
		ObscuredPrefs.SetInt(CURRENT_BUNNY_COUNT_KEY, ObscuredPrefs.GetInt(CURRENT_BUNNY_COUNT_KEY, INITIAL_BUNNY_COUNT) - n);

		if(ObscuredPrefs.GetInt(CURRENT_BUNNY_COUNT_KEY, INITIAL_BUNNY_COUNT) < 0)
		{
			ObscuredPrefs.SetInt(CURRENT_BUNNY_COUNT_KEY, 0);
		}
	}

	public static int getVirtualCurrencyCount() 
	{

		// Coins are kept whether or not ads were removed.
		{
			int virtual_currency_count = ObscuredPrefs.GetInt(CURRENT_VIRTUAL_CURRENCY_KEY, INITIAL_VIRTUAL_CURRENCY_COUNT); 

			if (virtual_currency_count > 0)
			{
				return virtual_currency_count;
			}
			else
			{
				return virtual_currency_count;
			}

		}
	}

	public static void AddToVirtualCurrency(int reward) 
	{
		// Builds on getVirtualCurrencyCount, so a fresh install with no key starts from
		// INITIAL_VIRTUAL_CURRENCY_COUNT (0).
		ObscuredPrefs.SetInt(CURRENT_VIRTUAL_CURRENCY_KEY, getVirtualCurrencyCount() + reward);

		if(OnCoinsUpdated != null)
		{
			OnCoinsUpdated();
		}
	}

	public static void ReduceToVirtualCurrency(int n) 
	{
		ObscuredPrefs.SetInt(CURRENT_VIRTUAL_CURRENCY_KEY, getVirtualCurrencyCount() - n);
		if(OnCoinsUpdated != null)
		{
			OnCoinsUpdated();
		}

		// Every reduction logs a sink of n to analytics, so GAManager.instance must exist when
		// this runs.
		GAManager.instance.ResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "BunnyBank", n, "BunnkyKilled", "Bunny");

	}
}
