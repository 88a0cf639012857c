// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives. The build
// list of scenes, loading, the frame loop (1/60 s a frame of simulated time), lifecycle calls
// found by reflection, messages, Invoke, coroutines, Instantiate and Destroy, and the log.
// Not Unity's code; written from the rules in shared/design.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static int nextId;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal const int DontDestroyHandle = -1;
		internal static int CurrentHandle;
		static bool loading;
		static readonly List<GameObject> pendingRefresh = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
		internal static int activeIndex = -1;
		static int pendingScene = -1;
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		internal static readonly object NoArg = new object();
		internal static int frameCount;
		internal const float FrameTime = 1f / 60f;
		static float fixedAccumulator;
		static bool endOfFramePhase;

		public static Action<string> Output;
		public static readonly List<string> Log = new List<string>();
		public static List<string> SceneNames { get { return buildList.ConvertAll(s => s.Key); } }

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}

		// ---- the host's part ----

		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear();
			pendingRefresh.Clear();
			invokes.Clear();
			routines.Clear();
			destroyQueue.Clear();
			Log.Clear();
			StandIn.Reset();
			loading = false;
			activeIndex = -1;
			pendingScene = -1;
			CurrentHandle = 0;
			frameCount = 0;
			fixedAccumulator = 0f;
			Time.Reset();
			Input.Reset();
			GUI.drawn.Clear();
			GUI.click = null;
			Random.InitState(0);
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Reload();
		}

		public static void ClearScenes() { buildList.Clear(); }

		public static void AddScene(string name, Action setup) { buildList.Add(new KeyValuePair<string, Action>(name, setup)); }

		public static void Boot(string nameOrIndex)
		{
			int index = nameOrIndex == null ? 0 : SceneIndex(nameOrIndex);
			if (index < 0) throw new ArgumentException("No scene '" + nameOrIndex + "' in the build list");
			LoadNow(index, false);
		}

		public static void Prefab(GameObject go)
		{
			go.isAsset = true;
			go.sceneHandle = DontDestroyHandle;
		}

		public static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in LiveObjects()) if (go.activeInHierarchy) yield return go;
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Pointer(Vector3 worldPoint, bool down) { Input.SetPointer(worldPoint, down); }
		public static void Key(KeyCode key) { Input.keysDown.Add(key); }

		// A UI click for the next frame, delivered with the input (after Start), as Unity's event
		// system does; an exception in it is logged.
		public static void Click(Action click) { Input.clicks.Add(click); }

		// The labels and buttons ("[text]") that OnGUI drew in the last frame; a click on a button
		// by its text for the next frame.
		public static List<string> GuiShown { get { return new List<string>(GUI.drawn); } }
		public static void GuiClick(string buttonText) { GUI.click = buttonText; }
		public static void VirtualButton(string name) { Input.buttonsDown.Add(name); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }

		public static void ApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }

		public static void Quit()
		{
			SendToAll("OnApplicationQuit", NoArg);
			PlayerPrefs.Save();
		}

		// ---- the frame ----

		public static void Frame()
		{
			frameCount++;
			Time.Advance(FrameTime);
			ForEachBehaviour(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= FrameTime - 1e-6f)
			{
				fixedAccumulator -= FrameTime;
				Time.inFixedStep = true;
				ForEachBehaviour(b => { if (b.started) Call(b, "FixedUpdate"); });
				Physics2D.Step(FrameTime);
				Time.inFixedStep = false;
			}
			Input.BeginFrame();
			ForEachBehaviour(b => { if (b.started) Call(b, "Update"); });
			RunInvokes();
			RunRoutines(false);
			ForEachBehaviour(b => { if (b.started) Call(b, "LateUpdate"); });
			GUI.drawn.Clear();
			ForEachBehaviour(b => { if (b.started) Call(b, "OnGUI"); });
			GUI.click = null;
			RunRoutines(true);
			RunDestroys();
			Input.EndFrame();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadNow(index, true);
			}
		}

		static void ForEachBehaviour(Action<Behaviour> action)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || !b.onEnabled || b.destroyed || !go.activeInHierarchy) continue;
					action(b);
				}
			}
		}

		static void SendToAll(string method, object arg)
		{
			ForEachBehaviour(b => { if (b is MonoBehaviour) Deliver(b, method, arg); });
		}

		// ---- scenes ----

		internal static int SceneIndex(string nameOrIndex)
		{
			int index;
			if (int.TryParse(nameOrIndex, out index)) return index >= 0 && index < buildList.Count ? index : -1;
			return buildList.FindIndex(s => s.Key == nameOrIndex);
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= buildList.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = index;
		}

		internal static void RequestLoad(string name)
		{
			int index = buildList.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else pendingScene = index;
		}

		internal static string ActiveSceneName { get { return activeIndex < 0 ? "" : buildList[activeIndex].Key; } }

		static void LoadNow(int index, bool notify)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parent != null || go.sceneHandle == DontDestroyHandle) continue;
				DestroyNow(go);
			}
			destroyQueue.RemoveAll(d => d.Key.destroyed);
			activeIndex = index;
			CurrentHandle++;
			Time.timeSinceLevelLoad = 0f;
			Write("[scene] " + buildList[index].Key + " (index " + index + ")");
			loading = true;
			try { buildList[index].Value(); }
			catch (Exception e) { LogException(e); }
			loading = false;
			foreach (GameObject go in pendingRefresh.ToArray()) RefreshTree(go);
			pendingRefresh.Clear();
			if (notify) SendToAll("OnLevelWasLoaded", index);
		}

		// ---- lifecycle ----

		internal static void Refresh(GameObject go)
		{
			if (loading)
			{
				if (!pendingRefresh.Contains(go)) pendingRefresh.Add(go);
				return;
			}
			RefreshTree(go);
		}

		static void RefreshTree(GameObject go)
		{
			if (go.destroyed || !go.IsLive) return;
			bool act = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (act && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				act = go.activeInHierarchy;
				bool on = act && b.enabled && !b.destroyed;
				if (on && !b.onEnabled)
				{
					b.onEnabled = true;
					Call(b, "OnEnable");
				}
				else if (!on && b.onEnabled)
				{
					b.onEnabled = false;
					Call(b, "OnDisable");
				}
				if (!act) routines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float time)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time + 1e-5f) continue;
				destroyQueue.Remove(d);
				if (!d.Key.destroyed) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				Transform parent = go.transform.parent;
				if (parent != null) parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			}
			if (comp != null)
			{
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				routines.RemoveAll(r => r.owner == b);
				invokes.RemoveAll(i => i.owner == b);
			}
			c.destroyed = true;
		}

		// ---- reflection and messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => SameSignature(x, m))) list.Add(m);
				}
			}
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static bool SameSignature(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			MethodInfo[] all = Methods(type, name);
			if (arg != NoArg)
			{
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
				}
			}
			foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
			if (arg == NoArg) foreach (MethodInfo m in all) if (m.GetParameters()[0].HasDefaultValue) return m;
			return null;
		}

		internal static object ArgFor(MethodInfo m, object value)
		{
			if (value != NoArg) return value;
			ParameterInfo p = m.GetParameters()[0];
			return p.HasDefaultValue ? p.DefaultValue : null;
		}

		static void Call(Behaviour b, string method) { Deliver(b, method, NoArg); }

		// Calls the method on one component; a coroutine it returns is started. Returns false when
		// the component has no such method.
		internal static bool Deliver(Component c, string method, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), method, arg);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { ArgFor(m, arg) };
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				MonoBehaviour mb = c as MonoBehaviour;
				if (routine != null && mb != null) StartRoutine(mb, routine, null);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return true;
		}

		internal static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Write("EXCEPTION: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static void Send(GameObject go, string method, object arg, SendMessageOptions options)
		{
			if (go == null) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed && Deliver(c, method, arg)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver! (" + go.name + ")");
			}
		}

		internal static void Broadcast(GameObject go, string method, object arg, SendMessageOptions options)
		{
			if (go == null) return;
			bool received = false;
			foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>())
			{
				if (!c.destroyed && Deliver(c, method, arg)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + method + " has no receiver! (" + go.name + ")");
			}
		}

		// ---- Invoke ----

		internal class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (!invokes.Contains(call)) continue;
				if (call.owner == null) { invokes.Remove(call); continue; }
				if (call.time > Time.time + 1e-5f) continue;
				if (call.repeat > 0f) call.time += call.repeat; else invokes.Remove(call);
				if (!Deliver(call.owner, call.method, NoArg))
				{
					Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) { c.done = true; return c; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner == owner && match(c)) Finish(c);
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
			if (c.child != null && !c.child.done) Finish(c.child);
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			c.waitFrame = -1;
			c.waitTime = -1f;
			c.waitFor = null;
			c.endOfFrame = false;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || c.owner == null)
			{
				Finish(c);
				if (c.parent != null && c.parent.waitFor == c) Step(c.parent);
				return;
			}
			object y = c.routine.Current;
			if (y is WaitForSeconds) c.waitTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.waitFrame = endOfFramePhase ? frameCount + 1 : frameCount; }
			else if (y is Coroutine) c.waitFor = (Coroutine)y;
			else if (y is IEnumerator)
			{
				Coroutine child = new Coroutine { owner = c.owner, routine = (IEnumerator)y, parent = c };
				c.child = child;
				c.waitFor = child;
				routines.Add(child);
				Step(child);
			}
			else c.waitFrame = frameCount + 1;
			if (c.waitFor != null && c.waitFor.done && !c.done) Step(c);
		}

		static void RunRoutines(bool endOfFrame)
		{
			endOfFramePhase = endOfFrame;
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (c.endOfFrame != endOfFrame) continue;
				if (c.waitFor != null) { if (c.waitFor.done) Step(c); continue; }
				if (c.waitTime >= 0f) { if (Time.time + 1e-5f >= c.waitTime) Step(c); continue; }
				if (frameCount >= c.waitFrame) Step(c);
			}
			endOfFramePhase = false;
		}

		// ---- finding ----

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (go.IsLive) yield return go;
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CloneTree(source, null, map);
			loading = wasLoading;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			foreach (object o in map.Values) if (o is GameObject) pendingRefresh.Remove((GameObject)o);
			copy.sceneHandle = CurrentHandle;
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component n;
				if (c is Transform)
				{
					if (c is RectTransform) go.Attach(new RectTransform { sizeDelta = ((RectTransform)c).sizeDelta });
					n = go.transform;
					Transform t = (Transform)c;
					n.transform.localPosition = t.localPosition;
					n.transform.localRotation = t.localRotation;
					n.transform.localScale = t.localScale;
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(n);
					if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				}
				map[c] = n;
			}
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = engineType || (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
					if (serialized) f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Type) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			Delegate d = v as Delegate;
			if (d != null)
			{
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList())
				{
					object target = one.Target != null && map.TryGetValue(one.Target, out mapped) ? mapped : one.Target;
					result = Delegate.Combine(result, target == one.Target ? one : Delegate.CreateDelegate(one.GetType(), target, one.Method));
				}
				return result;
			}
			Array array = v as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				map[v] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				map[v] = list;
				foreach (object item in (IList)v) list.Add(MapValue(item, map));
				return list;
			}
			if (type.IsSerializable || v is UnityEngine.Events.UnityEventBase)
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				map[v] = copy;
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsInitOnly || !f.FieldType.IsValueType) f.SetValue(copy, MapValue(f.GetValue(v), map));
					}
				}
				return copy;
			}
			return v;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done, endOfFrame;
		internal int waitFrame = -1;
		internal float waitTime = -1f;
		internal Coroutine waitFor, child, parent;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public static class Resources
	{
		/// <summary>
		/// This returns an operation and unloads nothing, unlike Unity, which unloads assets no
		/// longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Time
	{
		public static float deltaTime { get { return inFixedStep ? Engine.FrameTime * timeScale : frameDelta; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// This is fixed at 1/60 s and cannot be set, unlike Unity, where fixedDeltaTime defaults
		/// to 0.02 s and is settable.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float timeScale = 1f;
		static float frameDelta;
		internal static bool inFixedStep;

		internal static void Reset()
		{
			timeScale = 1f;
			time = 0f;
			timeSinceLevelLoad = 0f;
			realtimeSinceStartup = 0f;
			frameDelta = 0f;
			unscaledDeltaTime = 0f;
		}

		internal static void Advance(float unscaled)
		{
			unscaledDeltaTime = unscaled;
			frameDelta = unscaled * timeScale;
			time += frameDelta;
			timeSinceLevelLoad += frameDelta;
			// Real time here advances only with the simulated frames, unlike Unity's wall clock.
			// WaitForSecondsRealtime therefore counts frames too.
			realtimeSinceStartup += unscaled;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Write("ERROR: " + message); }
		/// <summary>
		/// This draws nothing, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		/// <summary>
		/// The platform is always Android in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get; internal set; }
		public static string version { get { return "1.0"; } }
		public static string identifier { get { return "com.standin.game"; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return Engine.activeIndex; } }
		public static string loadedLevelName { get { return Engine.ActiveSceneName; } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		/// <summary>
		/// The URL is only recorded, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Record("url", url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string sceneName;
		readonly int index;

		internal Scene(string name, int buildIndex) { sceneName = name; index = buildIndex; }

		public string name { get { return sceneName; } }
		public int buildIndex { get { return index; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene(Engine.ActiveSceneName, Engine.activeIndex); }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
	}
}
