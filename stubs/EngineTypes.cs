// Stand-in for the Unity engine's small types (UnityEngine): the enums the scripts name
// (KeyCode, TouchPhase, RuntimePlatform, SystemLanguage, FontStyle, TextAnchor, ForceMode2D,
// SendMessageOptions, AndroidActivityIndicatorStyle), UnityEngine.Random (one seeded
// System.Random so runs repeat), LayerMask, Gradient and AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	// One generator with a fixed seed: the same inputs give the same run. The engine's Reset
	// calls InitState to start over.
	public static class Random
	{
		const int DefaultSeed = 12345;
		static System.Random rng = new System.Random(DefaultSeed);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// min inclusive, max exclusive; when max < min the result lies in (max, min].
		public static int Range(int min, int max) {
			if (min < max) {
				return rng.Next(min, max);
			}
			if (min == max) {
				return min;
			}
			return max + 1 + rng.Next(min - max);
		}

		// Both ends inclusive.
		public static float Range(float min, float max) {
			float t = rng.Next(0, 16777217) / 16777216f;
			return min + (max - min) * t;
		}
	}

	public struct LayerMask
	{
		// Unity's fixed layers; the project's own layers (its tag manager is not here) get the
		// free user layers from 8 up, in the order the code first names them.
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		static int nextUserLayer = 8;

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) {
				return -1;
			}
			int layer;
			if (layers.TryGetValue(layerName, out layer)) {
				return layer;
			}
			if (nextUserLayer > 31) {
				return -1;
			}
			layers[layerName] = nextUserLayer;
			return nextUserLayer++;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	// Colour and alpha keys blended linearly; a new Gradient is white, as in Unity.
	public class Gradient
	{
		GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public Color Evaluate(float time) {
			Color c = Color.white;
			int n = colorKeys.Length;
			if (n > 0) {
				if (time <= colorKeys[0].time) {
					c = colorKeys[0].color;
				} else if (time >= colorKeys[n - 1].time) {
					c = colorKeys[n - 1].color;
				} else {
					for (int i = 1; i < n; i++) {
						if (time <= colorKeys[i].time) {
							GradientColorKey k0 = colorKeys[i - 1], k1 = colorKeys[i];
							float span = k1.time - k0.time;
							c = Color.Lerp(k0.color, k1.color, span > 0f ? (time - k0.time) / span : 1f);
							break;
						}
					}
				}
			}
			float alpha = 1f;
			int m = alphaKeys.Length;
			if (m > 0) {
				if (time <= alphaKeys[0].time) {
					alpha = alphaKeys[0].alpha;
				} else if (time >= alphaKeys[m - 1].time) {
					alpha = alphaKeys[m - 1].alpha;
				} else {
					for (int i = 1; i < m; i++) {
						if (time <= alphaKeys[i].time) {
							GradientAlphaKey k0 = alphaKeys[i - 1], k1 = alphaKeys[i];
							float span = k1.time - k0.time;
							alpha = Mathf.Lerp(k0.alpha, k1.alpha, span > 0f ? (time - k0.time) / span : 1f);
							break;
						}
					}
				}
			}
			c.a = alpha;
			return c;
		}
	}

	// A curve through keys, straight between them and flat outside them.
	public class AnimationCurve
	{
		float[] times = new float[0];
		float[] values = new float[0];

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			AnimationCurve curve = new AnimationCurve();
			curve.times = new float[] { timeStart, timeEnd };
			curve.values = new float[] { valueStart, valueEnd };
			return curve;
		}

		public float Evaluate(float time) {
			int n = times.Length;
			if (n == 0) {
				return 0f;
			}
			if (time <= times[0]) {
				return values[0];
			}
			if (time >= times[n - 1]) {
				return values[n - 1];
			}
			for (int i = 1; i < n; i++) {
				if (time <= times[i]) {
					float span = times[i] - times[i - 1];
					float t = span > 0f ? (time - times[i - 1]) / span : 1f;
					return values[i - 1] + (values[i] - values[i - 1]) * t;
				}
			}
			return values[n - 1];
		}
	}
}
