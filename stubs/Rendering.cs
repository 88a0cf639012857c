// Stand-in for Unity's rendering components (UnityEngine): Renderer, SpriteRenderer, SpriteMask,
// Sprite, Material, TextMesh, Light, Canvas, ParticleSystem, GUITexture, and the immediate-mode
// Gizmos, GL and GUI. Nothing is drawn here (what is "on screen" is the active objects): the
// components keep the state the scripts set and read — colours, sorting, shader values, texts,
// whether a particle system is playing — and the drawing calls do nothing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// A blank placeholder sprite; scene setups make them with `new Sprite()`.
	public class Sprite
	{
		public string name;

		public Sprite()
		{
			name = "";
		}
	}

	// A placeholder material: keeps the colours and floats set on it by shader property name.
	// `color` is the "_Color" property. A property never set reads as white.
	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material()
		{
		}

		public Material(Material source)
		{
			if (source == null)
				return;
			foreach (KeyValuePair<string, Color> pair in source.colors)
				colors[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, float> pair in source.floats)
				floats[pair.Key] = pair.Value;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string name)
		{
			Color c;
			if (name != null && colors.TryGetValue(name, out c))
				return c;
			return Color.white;
		}

		public void SetColor(string name, Color value)
		{
			if (name == null)
				return;
			colors[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			if (name == null)
				return;
			floats[name] = value;
		}
	}

	public class Renderer : Component
	{
		// Which renderer each material was made for; kept outside the fields, so a clone made by
		// copying (and remapping) fields still sees that the material is its template's.
		static readonly ConditionalWeakTable<Material, Renderer> materialOwners = new ConditionalWeakTable<Material, Renderer>();

		bool rendererEnabled = true;
		Material rendererSharedMaterial;
		// The bounds in the object's own units (before its scale), centred on its position plus
		// boundsOffset; one unit square unless set.
		Vector3 localBoundsSize = new Vector3(1f, 1f, 0f);
		Vector3 boundsOffset = Vector3.zero;

		public bool enabled
		{
			get { return rendererEnabled; }
			set { rendererEnabled = value; }
		}

		public int sortingOrder;
		public string sortingLayerName = "Default";

		// The world box the renderer covers: follows the transform's position and scale.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector3 size = new Vector3(Mathf.Abs(localBoundsSize.x * scale.x), Mathf.Abs(localBoundsSize.y * scale.y), Mathf.Abs(localBoundsSize.z * scale.z));
				return new Bounds(transform.position + boundsOffset, size);
			}
			set
			{
				Vector3 scale = transform.lossyScale;
				localBoundsSize = new Vector3(Unscale(value.size.x, scale.x), Unscale(value.size.y, scale.y), Unscale(value.size.z, scale.z));
				boundsOffset = value.center - transform.position;
			}
		}

		static float Unscale(float size, float scale)
		{
			return scale == 0f ? size : Mathf.Abs(size / scale);
		}

		// This renderer's own material: made on first use (a copy of the shared one, if any),
		// and from then on also its shared material, as in Unity.
		public Material material
		{
			get
			{
				Renderer owner;
				if (rendererSharedMaterial == null || !materialOwners.TryGetValue(rendererSharedMaterial, out owner) || !ReferenceEquals(owner, this))
				{
					rendererSharedMaterial = new Material(rendererSharedMaterial);
					materialOwners.AddOrUpdate(rendererSharedMaterial, this);
				}
				return rendererSharedMaterial;
			}
			set
			{
				rendererSharedMaterial = value;
				if (value != null)
					materialOwners.AddOrUpdate(value, this);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class SpriteMask : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	// Emits nothing; keeps whether it is playing and whether emission is on.
	public class ParticleSystem : Component
	{
		// A handle on its particle system, as in Unity.
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}
		}

		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public bool enableEmission = true;
		public float startLifetime = 5f;

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		// Removes the live particles; there are none to remove, and playing goes on.
		public void Clear()
		{
		}

		// Emits count particles at once; nothing is shown, and it does not start the system.
		public void Emit(int count)
		{
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	// Editor drawing aids: nothing is drawn here.
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawRay(Ray r)
		{
		}

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	// Low-level drawing: there is no screen buffer, so clearing does nothing.
	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}
	}

	// Immediate-mode GUI: no IMGUI pass runs here, so nothing is shown and no button is pressed.
	// Immediate-mode GUI: OnGUI runs once a frame; nothing is drawn, but the labels and buttons
	// drawn are kept for the host's look, and a button answers true to a host click on its text.
	public static class GUI
	{
		public static Color contentColor = Color.white;
		internal static readonly List<string> drawn = new List<string>();
		internal static string click;

		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			if (click != text) return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text)
		{
			drawn.Add(text);
		}
	}
}
