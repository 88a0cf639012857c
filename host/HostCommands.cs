// The host's input commands (shared/design.md, "The host"), one a line; the console program and
// the tests drive the game through the same Run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
	public static class HostCommands
	{
		/// <summary>
		/// Run prints Usage for an unknown command and appends it to each error line, so it should
		/// list exactly the cases of the switch in Run.
		/// </summary>
		public const string Usage = "commands: wait S | tap NAME | tapat X Y | drag NAME DX DY | key K | press B | axis NAME V | look | pause | resume | quit";

		/// <summary>Where the commands' own lines go (look, errors).</summary>
		public static Action<string> Print = line => { if (Engine.Output != null) Engine.Output(line); };

		/// <summary>Runs one command line; false after quit.</summary>
		public static bool Run(string line)
		{
			// Null separators split on any whitespace, and RemoveEmptyEntries drops runs of
			// spaces, so "tap  Play" and "tap Play" give the same words; a blank line gives none.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped as comments, and the read loop
			// goes on.
			if (w.Length == 0 || w[0].StartsWith("#"))
			{
				return true;
			}
			// A missing argument raises IndexOutOfRangeException, a bad number FormatException,
			// and an unknown key or object ArgumentException (Enum.Parse, Named); each is printed
			// and the loop goes on, while any other exception reaches the caller.
			try
			{
				switch (w[0])
				{
					case "wait": Engine.Run(Number(w[1])); break;
					// All words after "tap" are joined, so names with spaces work: "tap Button
					// Next" looks for "Button Next".
					case "tap": TapNamed(string.Join(" ", w, 1, w.Length - 1)); break;
					case "tapat": TapAt(new Vector3(Number(w[1]), Number(w[2]), 0f)); break;
					case "drag": Drag(Named(w[1]), Number(w[2]), Number(w[3])); break;
					// key and press run one Engine.Frame after setting the input; axis only sets
					// the value and runs no frame.
					case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Frame(); break;
					case "press": Engine.VirtualButton(w[1]); Engine.Frame(); break;
					case "axis": Engine.Axis(w[1], Number(w[2])); break;
					case "look": foreach (string l in Look()) Print(l); break;
					case "pause": Engine.ApplicationPause(true); break;
					case "resume": Engine.ApplicationPause(false); break;
					// quit is the only case that returns false, which ends Program's read loop.
					case "quit": Engine.Quit(); return false;
					default: Print(Usage); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Print("? " + line + " (" + e.Message + ") " + Usage);
			}
			return true;
		}

		/// <summary>The named object, else a button that OnGUI drew with that text.</summary>
		static void TapNamed(string name)
		{
			// An OnGUI button is used only when no object has that name and GuiShown holds it in
			// brackets, e.g. "[Play]" for "tap Play"; an object of that name wins.
			if (GameObject.Find(name) == null && Engine.GuiShown.Contains("[" + name + "]"))
			{
				Engine.GuiClick(name);
				Engine.Frame();
				return;
			}
			Tap(Named(name));
		}

		/// <summary>
		/// InvariantCulture makes "1.5" parse the same under any machine culture; "1,5" throws a
		/// FormatException, which Run reports.
		/// </summary>
		static float Number(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>The active object of that name (or path), or an ArgumentException.</summary>
		public static GameObject Named(string name)
		{
			// GameObject.Find also takes hierarchy paths such as "Canvas_Boss/Buttons"; the
			// fallback compares plain names across Engine.ActiveObjects and takes the first match.
			GameObject go = GameObject.Find(name);
			if (go == null)
			{
				go = Engine.ActiveObjects().FirstOrDefault(o => o.name == name);
			}
			if (go == null)
			{
				throw new ArgumentException("no active object named " + name);
			}
			return go;
		}

		/// <summary>Its interactable Button is clicked, else its collider is pressed and released; a zero-size object takes no tap.</summary>
		public static void Tap(GameObject go)
		{
			// lossyScale includes the parents' scales, so an object under a zero-scaled parent is
			// refused too, as is the barrel button, which is scaled to zero until it is revealed.
			Vector3 scale = go.transform.lossyScale;
			if (scale.x == 0f || scale.y == 0f)
			{
				throw new ArgumentException(go.name + " has no size and takes no tap");
			}
			Button button = go.GetComponent<Button>();
			// A button that is not interactable or not active and enabled is not clicked; the
			// object then needs an enabled collider instead.
			if (button != null && button.interactable && button.isActiveAndEnabled)
			{
				Engine.Click(button.onClick.Invoke);
				Engine.Frame();
				return;
			}
			Collider2D collider = go.GetComponent<Collider2D>();
			if (collider == null || !collider.enabled)
			{
				throw new ArgumentException(go.name + " has no interactable button or enabled collider");
			}
			TapAt(collider.bounds.center);
		}

		public static void TapAt(Vector3 point)
		{
			// Press and release each get their own frame, so code that polls the pointer sees it
			// down for one frame before it sees it up.
			Engine.Pointer(point, true);
			Engine.Frame();
			Engine.Pointer(point, false);
			Engine.Frame();
		}

		/// <summary>
		/// By its drag handlers if it has any (begin, ten moves a frame apart, end), else by the
		/// pointer held from its centre over ten frames and released.
		/// </summary>
		public static void Drag(GameObject go, float dx, float dy)
		{
			// Without drag handlers, the loop runs i from 0 to 10, giving 11 held frames and then
			// a release at start plus (dx, dy); with dx = 2, the pointer moves 0.2 per frame.
			const int steps = 10;
			Collider2D collider = go.GetComponent<Collider2D>();
			Vector3 start = collider != null ? collider.bounds.center : go.transform.position;
			Vector3 step = new Vector3(dx, dy, 0f) / steps;
			IBeginDragHandler[] begin = go.GetComponents<IBeginDragHandler>();
			IDragHandler[] drag = go.GetComponents<IDragHandler>();
			IEndDragHandler[] end = go.GetComponents<IEndDragHandler>();
			if (begin.Length + drag.Length + end.Length == 0)
			{
				for (int i = 0; i <= steps; i++)
				{
					Engine.Pointer(start + step * i, true);
					Engine.Frame();
				}
				Engine.Pointer(start + step * steps, false);
				Engine.Frame();
				return;
			}
			// The handlers get screen coordinates; each delta is the change from the previous
			// event, and the end event repeats the last position with a zero delta.
			Vector2 press = ToScreen(start);
			PointerEventData data = new PointerEventData { pressPosition = press, position = press, delta = Vector2.zero };
			foreach (IBeginDragHandler h in begin) h.OnBeginDrag(data);
			for (int i = 1; i <= steps; i++)
			{
				Vector2 now = ToScreen(start + step * i);
				data = new PointerEventData { pressPosition = press, position = now, delta = now - data.position };
				foreach (IDragHandler h in drag) h.OnDrag(data);
				Engine.Frame();
			}
			data = new PointerEventData { pressPosition = press, position = data.position, delta = Vector2.zero };
			foreach (IEndDragHandler h in end) h.OnEndDrag(data);
			Engine.Frame();
		}

		static Vector2 ToScreen(Vector3 world)
		{
			Camera cam = Camera.main;
			// Without a main camera, the world x and y are used unchanged as screen coordinates.
			return cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world;
		}

		/// <summary>The screen: the active scene and its active objects by hierarchy, with their texts.</summary>
		public static List<string> Look()
		{
			Scene scene = SceneManager.GetActiveScene();
			List<string> lines = new List<string> { "[look] " + scene.name + " (index " + scene.buildIndex + ")" };
			// The set limits the recursion to active children, and starting only from parentless
			// objects prints each subtree once.
			HashSet<GameObject> active = new HashSet<GameObject>(Engine.ActiveObjects());
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.transform.parent == null)
				{
					LookAt(go.transform, 1, active, lines);
				}
			}
			foreach (string drawn in Engine.GuiShown)
			{
				lines.Add("  GUI " + drawn);
			}
			return lines;
		}

		static string Point(Vector2 p)
		{
			return "(" + p.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.0", CultureInfo.InvariantCulture) + ")";
		}

		static void LookAt(Transform t, int depth, HashSet<GameObject> active, List<string> lines)
		{
			string line = new string(' ', depth * 2) + t.gameObject.name;
			Text text = t.GetComponent<Text>();
			TextMesh mesh = t.GetComponent<TextMesh>();
			// When both are present, an enabled Text is shown in place of a TextMesh; a disabled
			// Text lets the TextMesh through.
			if (text != null && text.enabled)
			{
				line += ": \"" + text.text + "\"";
			}
			else if (mesh != null)
			{
				line += ": \"" + mesh.text + "\"";
			}
			// Where a tappable object or a UI object stands, the music and the clip it plays.
			Collider2D collider = t.GetComponent<Collider2D>();
			RectTransform rect = t as RectTransform;
			// An enabled collider gives its world-space bounds centre, while other UI objects give
			// anchoredPosition in canvas units, so the two kinds of position are not on the same
			// scale.
			if (collider != null && collider.enabled)
			{
				line += " at " + Point(collider.bounds.center);
			}
			else if (rect != null)
			{
				line += " at " + Point(rect.anchoredPosition);
			}
			AudioSource music = t.GetComponent<AudioSource>();
			// Only a looping, playing source with a clip counts as music, so one-shot sound
			// effects are not listed.
			if (music != null && music.loop && music.isPlaying && music.clip != null)
			{
				line += " music " + music.clip.name + " volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture);
			}
			Animation animation = t.GetComponent<Animation>();
			if (animation != null && animation.isPlaying)
			{
				// Every state that is playing is appended, so two clips playing at once both show.
				foreach (AnimationState state in animation)
				{
					if (animation.IsPlaying(state.name)) line += " playing " + state.name;
				}
			}
			lines.Add(line);
			foreach (Transform child in t)
			{
				if (active.Contains(child.gameObject))
				{
					LookAt(child, depth + 1, active, lines);
				}
			}
		}
	}
}
