using UnityEngine;
using System.Collections;

/// <summary>
/// The reward wheel. Each time its panel is shown it picks 5, 7 or 10 bunnies, sends the gauge
/// needle onto that zone, and once the needle has swept tells its listeners how many were won.
/// </summary>
public class DailyBonusController : MonoBehaviour {

	public GuageArm guageArm;
	// The needle sweeps for about 2.5 s before it settles on the reward.
	public float spinTime = 2.5f;
	public IntEvent onWatchAddForLivesDone = new IntEvent();

	void OnEnable() {
		StartCoroutine(Spin());
	}

	IEnumerator Spin() {
		int reward = GameManager.instance.lifeManager.calculateReward();
		guageArm.Reward = reward;
		guageArm.Tween = true;
		yield return new WaitForSeconds(spinTime);
		onWatchAddForLivesDone.Invoke(reward);
	}
}
