// Small helpers every scene setup uses to build its objects with the plain Unity API
// (shared/design.md, "The host"): named objects under a parent, components, UI texts and buttons,
// placeholder clips and prefabs.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
	public static class Build
	{
		/// <summary>A new object named name, under parent (or at the root).</summary>
		public static GameObject Obj(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			return go;
		}

		public static GameObject Obj(string name, GameObject parent)
		{
			return Obj(name, parent == null ? null : parent.transform);
		}

		public static T Add<T>(GameObject go) where T : Component
		{
			return go.AddComponent<T>();
		}

		/// <summary>A new object named name, under parent (or at the root), at a local position.</summary>
		public static GameObject At(string name, GameObject parent, float x, float y, float z = 0f)
		{
			GameObject go = Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>A new object named name at a local position, under parent (or at the root).</summary>
		public static GameObject Obj(string name, float x, float y, Transform parent = null)
		{
			return At(name, parent == null ? null : parent.gameObject, x, y);
		}

		/// <summary>A UI object (with its RectTransform) under parent (or at the root).</summary>
		public static GameObject Ui(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<RectTransform>();
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			return go;
		}

		public static GameObject Ui(string name, GameObject parent)
		{
			return Ui(name, parent == null ? null : parent.transform);
		}

		/// <summary>A UI object with a UI Text showing text.</summary>
		public static Text UiText(string name, Transform parent, string text)
		{
			Text t = Ui(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Text UiText(string name, GameObject parent, string text)
		{
			return UiText(name, parent == null ? null : parent.transform, text);
		}

		/// <summary>A UI object with an Image and a Button.</summary>
		public static Button UiButton(string name, Transform parent)
		{
			GameObject go = Ui(name, parent);
			go.AddComponent<Image>();
			return go.AddComponent<Button>();
		}

		/// <summary>A BoxCollider2D of that size on go.</summary>
		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>The object, made inactive (as it is saved in the scene).</summary>
		public static GameObject Hidden(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		/// <summary>An object with a UI Text showing text.</summary>
		public static Text Text(string name, GameObject parent, string text)
		{
			Text t = Obj(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		/// <summary>An object with a UI Button whose onClick calls the given hooks in order.</summary>
		public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
		{
			Button b = Obj(name, parent).AddComponent<Button>();
			foreach (UnityAction hook in onClick)
			{
				b.onClick.AddListener(hook);
			}
			return b;
		}

		/// <summary>
		/// An Animation on go holding a placeholder clip, with its events (time, method). The clips
		/// play only when code plays them (set playAutomatically for one that starts by itself); the
		/// first clip added is the Animation's clip.
		/// </summary>
		public static Animation Clip(GameObject go, string clip, float length, params (float time, string method)[] events)
		{
			Animation anim = go.GetComponent<Animation>();
			if (anim == null)
			{
				anim = go.AddComponent<Animation>();
				anim.playAutomatically = false;
			}
			anim.AddPlaceholderClip(clip, length, events);
			return anim;
		}

		public static AudioClip Sound(string name, float seconds = 1f)
		{
			return new AudioClip(name, seconds);
		}

		/// <summary>The tagged main camera (orthographic).</summary>
		public static Camera MainCamera(GameObject parent = null)
		{
			GameObject go = Obj("Main Camera", parent);
			go.tag = "MainCamera";
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			return cam;
		}

		/// <summary>Marks go (and its children) as an asset for Instantiate: a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			Engine.Prefab(go);
			return go;
		}
	}
}
