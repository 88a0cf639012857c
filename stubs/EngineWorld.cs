// Stand-in for the Unity engine (UnityEngine): input set by the host, the screen and the
// orthographic camera, plain 2D physics (velocity, overlap messages, casts), Animator parameters,
// placeholder animation clips with their events, silent audio and PlayerPrefs kept in a file.
// Not Unity's code; written from the rules in shared/design.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public struct AccelerationEvent
	{
		/// <summary>
		/// Unlike Unity, which reports the device's accelerometer readings, these always give zero.
		/// </summary>
		public Vector3 acceleration { get { return Vector3.zero; } }
		public float deltaTime { get { return 0f; } }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<Action> clicks = new List<Action>();
		static Vector3 pointerWorld;
		static bool held, wasHeld;
		static Vector2 screenPos, lastScreenPos;
		static GameObject pressed;
		static Touch[] frameTouches = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// Unity reads the device accelerometer, but here acceleration is always zero and no
		/// acceleration events are ever queued.
		/// </summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static int accelerationEventCount { get { return 0; } }
		public static AccelerationEvent GetAccelerationEvent(int index) { return new AccelerationEvent(); }

		internal static void Reset()
		{
			keysDown.Clear();
			buttonsDown.Clear();
			axes.Clear();
			clicks.Clear();
			multiTouchEnabled = true;
			held = wasHeld = false;
			pressed = null;
			frameTouches = new Touch[0];
		}

		internal static void SetPointer(Vector3 world, bool down)
		{
			pointerWorld = world;
			held = down;
		}

		// At the start of a frame: the pointer becomes the mouse and the first touch, and a press
		// or release over a collider sends it OnMouseDown / OnMouseUp.
		internal static void BeginFrame()
		{
			Camera cam = Camera.main;
			Vector3 sp = cam != null ? cam.WorldToScreenPoint(pointerWorld) : pointerWorld;
			screenPos = new Vector2(sp.x, sp.y);
			if (held || wasHeld)
			{
				TouchPhase phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : screenPos != lastScreenPos ? TouchPhase.Moved : TouchPhase.Stationary;
				frameTouches = new[] { new Touch { fingerId = 0, position = screenPos, deltaPosition = wasHeld ? screenPos - lastScreenPos : Vector2.zero, phase = phase } };
			}
			else frameTouches = new Touch[0];
			if (held && !wasHeld)
			{
				pressed = Physics2D.TopmostAt(pointerWorld);
				if (pressed != null) pressed.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			else if (!held && wasHeld && pressed != null)
			{
				GameObject target = pressed;
				pressed = null;
				target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
			foreach (Action click in clicks.ToArray())
			{
				try { click(); }
				catch (Exception e) { Engine.LogException(e); }
			}
			clicks.Clear();
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			lastScreenPos = screenPos;
			keysDown.Clear();
			buttonsDown.Clear();
		}

		public static Vector3 mousePosition { get { return new Vector3(screenPos.x, screenPos.y, 0f); } }
		/// <summary>
		/// Only button 0 is modelled, so right and middle buttons always read as up here, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetButtonDown(string name)
		{
			if (name == "Fire1" && GetMouseButtonDown(0)) return true;
			if (name == "Jump" && keysDown.Contains(KeyCode.Space)) return true;
			return buttonsDown.Contains(name);
		}

		/// <summary>
		/// In this stub only Fire1 ever reports up, on the left pointer's release, whereas Unity
		/// answers for every button set in its input settings.
		/// </summary>
		public static bool GetButtonUp(string name) { return name == "Fire1" && GetMouseButtonUp(0); }

		public static float GetAxis(string name)
		{
			float v;
			if (axes.TryGetValue(name, out v)) return v;
			// Horizontal jumps straight to -1, 0 or 1 from the arrow keys with no smoothing, and
			// an unknown axis gives 0. Unity smooths GetAxis and reports an error for an axis that
			// is not set up.
			if (name == "Horizontal") return keysDown.Contains(KeyCode.RightArrow) ? 1f : keysDown.Contains(KeyCode.LeftArrow) ? -1f : 0f;
			return 0f;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720 here, whatever the window; Unity reports the real
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2f * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(p);
			return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
		}
	}

	// ---- 3D colliders: only as boxes in the screen plane, for clicks and ray tests ----

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		public Bounds bounds { get { return WorldBounds; } }

		/// <summary>
		/// The ray's direction and maxDistance are ignored and hitInfo stays empty: only whether
		/// the ray's origin lies inside the box counts. Unity fills in the hit point and distance.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds b = WorldBounds;
			return enabled && gameObject.activeInHierarchy && b.Contains(new Vector3(ray.origin.x, ray.origin.y, b.center.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(Abs(transform.lossyScale), size)); }
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	// ---- 2D physics ----

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }

		internal virtual Vector2 HalfExtents { get { return Vector2.zero; } }

		public Bounds bounds
		{
			get
			{
				Vector2 h = HalfExtents;
				return new Bounds(new Vector3(WorldCenter.x, WorldCenter.y, transform.position.z), new Vector3(h.x * 2f, h.y * 2f, 0f));
			}
		}

		internal virtual bool Contains(Vector2 p, float grow)
		{
			Vector2 c = WorldCenter, h = HalfExtents;
			return Mathf.Abs(p.x - c.x) <= h.x + grow && Mathf.Abs(p.y - c.y) <= h.y + grow;
		}

		public bool OverlapPoint(Vector2 point) { return Contains(point, 0f); }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 HalfExtents
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float w = Mathf.Abs(size.x * s.x) / 2f, h = Mathf.Abs(size.y * s.y) / 2f;
				// A rotated box is widened to the upright box that encloses it, so overlaps and
				// casts use that larger box, while Unity tests the rotated shape itself. Example:
				// a 1 by 1 box turned 45 degrees gets half extents of about 0.707 on each axis
				// (0.5·0.707 + 0.5·0.707).
				float a = transform.eulerAngles.z * Mathf.Deg2Rad;
				float cos = Mathf.Abs(Mathf.Cos(a)), sin = Mathf.Abs(Mathf.Sin(a));
				return new Vector2(w * cos + h * sin, w * sin + h * cos);
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
		}

		internal override Vector2 HalfExtents { get { return new Vector2(WorldRadius, WorldRadius); } }

		internal override bool Contains(Vector2 p, float grow)
		{
			return (p - WorldCenter).magnitude <= WorldRadius + grow;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public float mass = 1f;
		internal Vector2? movePosition;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (isKinematic) return;
			velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1f / mass : Time.fixedDeltaTime / mass);
		}

		public void MovePosition(Vector2 position) { movePosition = position; }

		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>
	/// Only the collider is filled in. Unity's hit also carries point, normal and distance, and
	/// converts to false when nothing is hit.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
		const int DefaultMask = ~(1 << 2);
		static readonly Dictionary<long, bool> contacts = new Dictionary<long, bool>();
		static readonly Dictionary<long, Collider2D[]> pairs = new Dictionary<long, Collider2D[]>();

		static List<Collider2D> LiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Object o in Engine.FindAll(typeof(Collider2D)))
			{
				Collider2D c = (Collider2D)o;
				if (c.enabled) list.Add(c);
			}
			return list;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			if (ca != null && cb != null) return (a.WorldCenter - b.WorldCenter).magnitude < ca.WorldRadius + cb.WorldRadius;
			if (ca != null || cb != null)
			{
				CircleCollider2D circle = ca ?? cb;
				Collider2D box = ca != null ? b : a;
				Vector2 c = circle.WorldCenter, bc = box.WorldCenter, h = box.HalfExtents;
				Vector2 nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
				return (c - nearest).magnitude < circle.WorldRadius;
			}
			Vector2 d = a.WorldCenter - b.WorldCenter, s = a.HalfExtents + b.HalfExtents;
			return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y;
		}

		// One fixed step: bodies move by their velocity (gravity where gravityScale is set), then
		// overlapping pairs get their enter, stay and exit messages.
		internal static void Step(float dt)
		{
			foreach (Object o in Engine.FindAll(typeof(Rigidbody2D)))
			{
				Rigidbody2D body = (Rigidbody2D)o;
				if (body.movePosition.HasValue)
				{
					body.position = body.movePosition.Value;
					body.movePosition = null;
					continue;
				}
				if (!body.isKinematic && body.gravityScale != 0f) body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				// Bodies move through each other freely apart from the two stops in Land. There is
				// no drag, friction or bounce, unlike Unity's solver.
				if (body.velocity != Vector2.zero) body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
			}
			List<Collider2D> all = LiveColliders();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
					long key = Key(a, b);
					now.Add(key);
					// Only trigger pairs get a Stay message each step; Unity also sends
					// OnCollisionStay2D while solid colliders keep touching.
					bool trigger = a.isTrigger || b.isTrigger;
					if (!contacts.ContainsKey(key))
					{
						contacts[key] = trigger;
						pairs[key] = new[] { a, b };
						Notify(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
					}
					else if (contacts[key]) Notify(a, b, "OnTriggerStay2D", true);
				}
			}
			foreach (long key in new List<long>(contacts.Keys))
			{
				if (now.Contains(key)) continue;
				bool trigger = contacts[key];
				Collider2D[] pair = pairs[key];
				contacts.Remove(key);
				pairs.Remove(key);
				if (pair[0].destroyed || pair[1].destroyed) continue;
				Notify(pair[0], pair[1], trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", trigger);
			}
			foreach (Collider2D c in all) Land(c, all);
		}

		// The collision responses here (after the contact was reported): a falling body under
		// gravity comes to rest a hair above the top of a solid collider it sank into, and a dynamic
		// body moving sideways into a static one (a wall) stops a hair before its side.
		static void Land(Collider2D own, List<Collider2D> all)
		{
			Rigidbody2D body = own.attachedRigidbody;
			if (own.isTrigger || own.destroyed || body == null || body.isKinematic) return;
			foreach (Collider2D ground in all)
			{
				if (ground.isTrigger || ground.destroyed || ground.attachedRigidbody == body || !Overlap(own, ground)) continue;
				Bounds b = own.bounds, g = ground.bounds;
				if (body.gravityScale != 0f && body.velocity.y <= 0f && b.center.y > g.max.y && b.min.y < g.max.y)
				{
					body.transform.position = body.transform.position + new Vector3(0f, g.max.y + 0.001f - b.min.y, 0f);
					body.velocity = new Vector2(body.velocity.x, 0f);
				}
				else if (ground.attachedRigidbody == null && b.center.y < g.max.y && b.center.y > g.min.y && body.velocity.x * (g.center.x - b.center.x) > 0f)
				{
					float shift = body.velocity.x > 0f ? g.min.x - 0.001f - b.max.x : g.max.x + 0.001f - b.min.x;
					body.transform.position = body.transform.position + new Vector3(shift, 0f, 0f);
					body.velocity = new Vector2(0f, body.velocity.y);
				}
			}
		}

		static long Key(Collider2D a, Collider2D b) { return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID(); }

		static void Notify(Collider2D a, Collider2D b, string message, bool trigger)
		{
			NotifyOne(a, b, message, trigger);
			if (!a.destroyed && !b.destroyed) NotifyOne(b, a, message, trigger);
		}

		static void NotifyOne(Collider2D self, Collider2D other, string message, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// The object whose collider (2D, or 3D as a box) lies under a world point, the nearest to the
		// camera first, then the latest made; an object of zero size is not hit.
		internal static GameObject TopmostAt(Vector3 world)
		{
			GameObject best = null;
			float bestZ = float.MaxValue;
			foreach (Object o in Engine.FindAll(typeof(Component)))
			{
				bool hit = false;
				if (o is Collider2D c2) hit = c2.enabled && c2.OverlapPoint(world);
				else if (o is Collider c3) hit = c3.enabled && c3.bounds.Contains(new Vector3(world.x, world.y, c3.bounds.center.z));
				Vector3 scale = ((Component)o).transform.lossyScale;
				if (!hit || scale.x == 0f || scale.y == 0f) continue;
				float z = ((Component)o).transform.position.z;
				if (z <= bestZ) { best = ((Component)o).gameObject; bestZ = z; }
			}
			return best;
		}

		static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

		// A cast of a shape grown by `grow` (a circle's radius or a box's half size) along a ray.
		static RaycastHit2D Cast(Vector2 origin, Vector2 direction, float distance, int mask, Vector2 grow)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in LiveColliders())
			{
				if (!InMask(c, mask)) continue;
				Vector2 center = c.WorldCenter, h = c.HalfExtents + grow;
				float tMin = 0f, tMax = distance;
				bool miss = false;
				for (int axis = 0; axis < 2 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
					float lo = (axis == 0 ? center.x - h.x : center.y - h.y), hi = (axis == 0 ? center.x + h.x : center.y + h.y);
					if (Mathf.Abs(d) < 1e-6f) { if (o < lo || o > hi) miss = true; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					tMin = Mathf.Max(tMin, t1);
					tMax = Mathf.Min(tMax, t2);
					if (tMin > tMax) miss = true;
				}
				if (miss) continue;
				if (c is CircleCollider2D && grow == Vector2.zero)
				{
					Vector2 m = origin - center;
					float r = ((CircleCollider2D)c).WorldRadius, bq = m.x * dir.x + m.y * dir.y, cq = m.x * m.x + m.y * m.y - r * r;
					if (cq > 0f && bq > 0f) continue;
					float disc = bq * bq - cq;
					if (disc < 0f) continue;
					tMin = Mathf.Max(0f, -bq - Mathf.Sqrt(disc));
					if (tMin > distance) continue;
				}
				if (tMin < bestT)
				{
					bestT = tMin;
					best = new RaycastHit2D { collider = c };
				}
			}
			return best;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultMask)
		{
			return Cast(origin, direction, distance, layerMask, Vector2.zero);
		}

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultMask)
		{
			return Cast(origin, direction, distance, layerMask, size * 0.5f);
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultMask)
		{
			return Cast(origin, direction, distance, layerMask, new Vector2(radius, radius));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in LiveColliders()) if (InMask(c, layerMask) && c.Contains(point, radius)) found.Add(c);
			return found.ToArray();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask = DefaultMask)
		{
			Vector2 center = (pointA + pointB) * 0.5f;
			Vector2 half = new Vector2(Mathf.Abs(pointA.x - pointB.x), Mathf.Abs(pointA.y - pointB.y)) * 0.5f;
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in LiveColliders())
			{
				Vector2 d = c.WorldCenter - center, s = c.HalfExtents + half;
				if (InMask(c, layerMask) && Mathf.Abs(d.x) <= s.x && Mathf.Abs(d.y) <= s.y) found.Add(c);
			}
			return found.ToArray();
		}
	}

	// ---- animation ----

	public sealed class Animator : Behaviour
	{
		/// <summary>
		/// Parameters are only stored. No state machine runs, so a trigger stays set forever and no
		/// state changes, whereas Unity consumes a trigger when a transition takes it.
		/// </summary>
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetLayerWeight(int layer, float weight) { parameters["layer " + layer] = weight; }
		public void StopPlayback() { }
	}

	public sealed class AnimationClip
	{
		public string name;
		public float length;
		internal (float time, string method)[] events;
	}

	public sealed class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float time;
		public float speed = 1f;
		public float length { get { return clip.length; } }
		public string name { get { return clip.name; } }
	}

	public sealed class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		// For the host's scene setups: a placeholder clip of that length whose events are sent at
		// their times while it plays. The first clip added is the default one.
		public void AddPlaceholderClip(string name, float length, params (float time, string method)[] events)
		{
			AnimationClip c = new AnimationClip { name = name, length = length, events = events };
			states[name] = new AnimationState { clip = c };
			if (clip == null) clip = c;
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public System.Collections.IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states.Values) other.playing = false;
			s.playing = true;
			s.time = 0f;
			Fire(s, -1f, 0f);
			return true;
		}

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0f; } }

		void OnEnable() { if (playAutomatically && clip != null && !isPlaying) Play(clip.name); }

		void Update()
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing) continue;
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				Fire(s, before, s.time);
				if (s.time >= s.clip.length) { s.playing = false; s.time = 0f; }
			}
		}

		void Fire(AnimationState s, float from, float to)
		{
			if (s.clip.events == null) return;
			foreach ((float time, string method) e in s.clip.events)
			{
				if (e.time > from && e.time <= to && s.playing) gameObject.SendMessage(e.method, SendMessageOptions.RequireReceiver);
			}
		}
	}

	// ---- audio: nothing is heard ----

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		float endTime = -1f;

		public bool isPlaying { get { return endTime >= 0f && (loop || Time.time < endTime); } }

		public void Play() { endTime = Time.time + (clip == null ? 0f : clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch))); if (clip == null) endTime = -1f; }
		public void Stop() { endTime = -1f; }
		public void PlayOneShot(AudioClip oneShot) { }

		void OnEnable() { if (playOnAwake && clip != null && !isPlaying) Play(); }
	}

	// ---- PlayerPrefs: one file under persistentDataPath ----

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		/// <summary>
		/// Values are kept in one text file under persistentDataPath, one tab-separated line each,
		/// rather than in Unity's per-platform store.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Uri.UnescapeDataString(p[1]), raw = Uri.UnescapeDataString(p[2]);
					if (p[0] == "i") values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
					else if (p[0] == "f") values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
					else values[key] = raw;
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static void Save()
		{
			if (Application.persistentDataPath == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string raw = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(raw));
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
