/*
 * Runs a memory minigame. After timeToWaitForIntro it starts a countdown of times[level] seconds
 * and builds a random list of sizes[level] keys. Each button press is checked against the head of
 * that list, which is consumed one key at a time. Results are broadcast with SendMessage to every
 * component on this GameObject, so sibling controllers react to the same OnLevelComplete and
 * OnLevelFailed calls. The countdown freezes while paused; at zero it disables the buttons and
 * reports failure.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class SequenceGameController : MonoBehaviour {

	public enum Key { A, B, X, Y };

	public int level;
	public List<Key> sequence;
	public AudioClip wrongButton;
	public AudioClip rightButton;
	public AudioClip sequenceComplete;
	public AudioClip sequenceNotFinished;

	/// <summary>
	/// Both arrays are indexed by level. GenerateNextLevel clamps level to the last index of the
	/// shorter array, so 3 and 3 entries allow levels 0 to 2.
	/// </summary>
	public int[] sizes = new int[]{5, 10, 15};
	public float[] times = new float[]{30, 30, 20};

	private bool initialized;

	private System.Random random;
	private Key[] possibleKeys;

	private Key genRandomKey() {
		// random.Next(4) returns 0 to 3, so each of the four keys is equally likely.
		return possibleKeys[random.Next(possibleKeys.Length)];
	}

	public bool paused;

	void init() {
		initialized = true;
		random = new System.Random();
		// Enum.GetValues returns an array whose runtime type is Key[], so the as-cast succeeds.
		possibleKeys = Enum.GetValues(typeof(SequenceGameController.Key)) as Key[];
	}

	void NewSequence() {
		// NewSequence is the only caller of init, and genRandomKey needs random and possibleKeys
		// set up first.
		if(!initialized) {
			init();
		}
		if(sequence == null){
			sequence = new List<Key>();
		}
		else{
			sequence.Clear();
		}
		// Example: level 1 builds 10 keys.
		for(int i = 0; i < sizes[level]; i++) {
			sequence.Add(genRandomKey());
		}
		// Receivers get the same list object that PressedKey later consumes, so they see keys
		// being removed.
		SendMessage("OnNewSequence", sequence, SendMessageOptions.DontRequireReceiver);
	}

	void GenerateNextLevel(bool advance) {
		if(advance) {
			level++;
		}

		// Example: with 3 sizes and 3 times, lastLevel is 2, so advancing past level 2 replays
		// level 2.
		int lastLevel = Mathf.Min(times.Length, sizes.Length) - 1;

		if(level > lastLevel) {
			level = lastLevel;
		}

		NewSequence();

		// The new level starts paused. Input is ignored and the countdown stops until StartLevel
		// or UnPauseLevel clears the flag.
		paused = true;
	}

	void PressedKey (Key key) {
		
		if(paused || sequence == null || sequence.Count == 0) return;

		// Only the first remaining key is compared, and a wrong key removes nothing. Example: with
		// [A,B], pressing B is wrong, then A is accepted, then B completes the level.
		if(key == sequence[0]) {
			// correct key
			sequence.RemoveAt(0);
			SendMessage("OnCorrectKeyPressed");
			if(sequence.Count == 0) {
				SendMessage("OnLevelComplete");
			}
		}
		else {
			// incorrect key
			SendMessage("OnWrongKeyPressed", key);
		}

	}

	public ShuffleButtons _shuffleButtons;
	public float timeToWaitForIntro;

	public void PressedBlue() {
		PressedKey(Key.A);
	}
	
	public void PressedGreen() {
		PressedKey(Key.B);
	}
	
	public void PressedRed() {
		PressedKey(Key.X);
	}
	
	public void PressedYellow() {
		PressedKey(Key.Y);
	}

	void OnCorrectKeyPressed() {
		GetComponent<AudioSource>().clip = rightButton;
		GetComponent<AudioSource>().Play();
	}

	void OnWrongKeyPressed(Key key) {
		GetComponent<AudioSource>().clip = wrongButton;
		GetComponent<AudioSource>().Play();
	}

	void OnLevelComplete() {

		// Stopping by name works only because StartLevel starts WaitAndLose with the string form.
		StopCoroutine("WaitAndLose");

		GetComponent<AudioSource>().clip = sequenceComplete;
		GetComponent<AudioSource>().Play();

		Debug.Log("OnLevelComplete");
	}

	void OnLevelFailed() {

		StopCoroutine("WaitAndLose");

		GetComponent<AudioSource>().clip = sequenceNotFinished;
		GetComponent<AudioSource>().Play();

		Debug.Log("OnLevelFailed");
	}

	void OnWrongKeyPressed() {}

	void Start() {
		StartCoroutine(WaitForIntro());
	}

	IEnumerator WaitForIntro() {
		yield return new WaitForSeconds(timeToWaitForIntro);
		StartLevel();
		// The countdown starts, and paused is cleared, before the keys exist; PressedKey's null
		// and empty checks cover that gap.
		NewSequence();
	}

	void StartLevel() {
		paused = false;
		// The string form is needed so StopCoroutine("WaitAndLose") in StopLevel and the outcome
		// handlers can stop this countdown.
		this.StartCoroutine("WaitAndLose", times[level]);
	}

	void PauseLevel() {
		paused = true;
	}

	void UnPauseLevel() {
		paused = false;
	}

	void StopLevel() {
		this.StopCoroutine("WaitAndLose");
	}

	public float timeRemaining;

	IEnumerator WaitAndLose(float time) {
		// timeRemaining is public so SequenceGameTimeImageFill can draw it as a fraction of
		// times[level].
		timeRemaining = times[level];

		while(timeRemaining > 0) {
			if(!paused) {
				// Paused frames subtract nothing, so a pause freezes the clock.
				timeRemaining -= Time.deltaTime;
			}
			yield return null;
		}

		// The last frame usually overshoots below zero (for example 0.01 - 0.016), so the value is
		// pinned to 0 for display.
		timeRemaining = 0;

		// Buttons are disabled before the failure is broadcast, so no presses reach PressedKey
		// after time runs out.
		_shuffleButtons.ButtonInteractivity(false);
		SendMessage("OnLevelFailed");
	}
}
