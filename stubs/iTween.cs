// Stand-in for iTween (the tweening library): Hash, FadeTo and ValueTo, only what the game calls.
// Tweens run for real on the frame loop: a hidden runner object ("~iTween", kept across scene
// loads) advances them each frame by Time.deltaTime. ValueTo sends its "onupdate" message with the
// current value every frame and its "oncomplete" message at the end; FadeTo fades the sprites and
// UI graphics of an object and its children. A tween whose object is destroyed or inactive stops
// silently (iTween runs as a component on its object).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween
{
	sealed class Tween
	{
		public GameObject target;
		public float from;
		public float to;
		public float time;
		public float delay;
		public LeanTweenType ease = LeanTweenType.linear;
		public Action begin;            // reads the start value (after the delay)
		public Action<float> update;    // gets the current value
		public Action complete;
		public bool started;
		public float passed;
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static GameObject runnerObject;

	// The hidden object whose Update drives every tween.
	internal sealed class Runner : MonoBehaviour
	{
		void Update()
		{
			Tween[] running = tweens.ToArray();
			foreach (Tween tw in running) {
				bool over;
				try {
					over = Step(tw);
				} catch (Exception e) {
					Debug.LogError(e);
					over = true;
				}
				if (over) {
					tweens.Remove(tw);
				}
			}
		}
	}

	static bool Step(Tween tw)
	{
		if (!ActiveInHierarchy(tw.target)) {
			return true;
		}
		float dt = Time.deltaTime;
		if (!tw.started) {
			tw.delay -= dt;
			if (tw.delay > 0f) {
				return false;
			}
			dt = -tw.delay;
			tw.delay = 0f;
			tw.started = true;
			if (tw.begin != null) {
				tw.begin();
			}
		}
		tw.passed += dt;
		bool done = tw.time <= 0f || tw.passed >= tw.time;
		float value = done ? tw.to : tw.from + (tw.to - tw.from) * LeanTween.Ease(tw.ease, tw.passed / tw.time);
		if (tw.update != null) {
			tw.update(value);
		}
		if (done && tw.complete != null) {
			tw.complete();
		}
		return done;
	}

	static bool ActiveInHierarchy(GameObject go)
	{
		if (go == null) {
			return false;
		}
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (!t.gameObject.activeSelf) {
				return false;
			}
		}
		return true;
	}

	static void Push(Tween tw)
	{
		if (runnerObject == null) {
			runnerObject = new GameObject("~iTween");
			runnerObject.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(runnerObject);
		}
		tweens.Add(tw);
	}

	// Key, value pairs into a table (keys as given).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween.Hash needs an even number of arguments");
			return table;
		}
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Fades the alpha of every sprite and UI graphic on the object and its children to `alpha`.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		if (target == null) {
			return;
		}
		SpriteRenderer[] sprites = new SpriteRenderer[0];
		Graphic[] graphics = new Graphic[0];
		float[] spriteFrom = new float[0];
		float[] graphicFrom = new float[0];
		Tween tw = new Tween();
		tw.target = target;
		tw.from = 0f;
		tw.to = 1f;
		tw.time = time;
		tw.begin = delegate {
			sprites = target.GetComponentsInChildren<SpriteRenderer>();
			graphics = target.GetComponentsInChildren<Graphic>();
			spriteFrom = new float[sprites.Length];
			for (int i = 0; i < sprites.Length; i++) {
				spriteFrom[i] = sprites[i].color.a;
			}
			graphicFrom = new float[graphics.Length];
			for (int i = 0; i < graphics.Length; i++) {
				graphicFrom[i] = graphics[i].color.a;
			}
		};
		tw.update = delegate(float f) {
			for (int i = 0; i < sprites.Length; i++) {
				if (sprites[i] != null) {
					Color c = sprites[i].color;
					sprites[i].color = new Color(c.r, c.g, c.b, f >= 1f ? alpha : spriteFrom[i] + (alpha - spriteFrom[i]) * f);
				}
			}
			for (int i = 0; i < graphics.Length; i++) {
				if (graphics[i] != null) {
					Color c = graphics[i].color;
					graphics[i].color = new Color(c.r, c.g, c.b, f >= 1f ? alpha : graphicFrom[i] + (alpha - graphicFrom[i]) * f);
				}
			}
		};
		Push(tw);
	}

	// Tweens a float from "from" to "to" over "time" after "delay", sending "onupdate" with the
	// value each frame (to "onupdatetarget" or the target) and "oncomplete" at the end
	// (to "oncompletetarget" or the target). "easetype" is a name such as "linear"; unknown
	// names and a missing easetype are linear.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (target == null) {
			return;
		}
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) {
			a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		Tween tw = new Tween();
		tw.target = target;
		tw.from = a.ContainsKey("from") ? Convert.ToSingle(a["from"]) : 0f;
		tw.to = a.ContainsKey("to") ? Convert.ToSingle(a["to"]) : 0f;
		tw.time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
		tw.delay = a.ContainsKey("delay") ? Convert.ToSingle(a["delay"]) : 0f;
		if (a.ContainsKey("easetype") && a["easetype"] != null) {
			string name = a["easetype"].ToString();
			LeanTweenType ease;
			if (string.Equals(name, "spring", StringComparison.OrdinalIgnoreCase)) {
				tw.ease = LeanTweenType.easeSpring;
			} else if (Enum.TryParse<LeanTweenType>(name, true, out ease)) {
				tw.ease = ease;
			}
		}
		string onUpdate = a["onupdate"] as string;
		GameObject updateTarget = a["onupdatetarget"] as GameObject;
		if (updateTarget == null) {
			updateTarget = target;
		}
		if (!string.IsNullOrEmpty(onUpdate)) {
			tw.update = delegate(float value) {
				if (updateTarget != null) {
					updateTarget.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
				}
			};
		}
		string onComplete = a["oncomplete"] as string;
		GameObject completeTarget = a["oncompletetarget"] as GameObject;
		if (completeTarget == null) {
			completeTarget = target;
		}
		if (!string.IsNullOrEmpty(onComplete)) {
			tw.complete = delegate {
				if (completeTarget != null) {
					completeTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
				}
			};
		}
		Push(tw);
	}
}
