// Stand-in for LeanTween (the tweening library): LeanTween, LTDescr and LeanTweenType, only the
// members the game calls. Tweens run for real on the frame loop: a hidden runner object
// ("~LeanTween", kept across scene loads) advances every running tween each frame by
// Time.deltaTime (or Time.unscaledDeltaTime with setUseEstimatedTime(true)). A tween reads its
// start value when it starts (after its delay), ends exactly on its target value, then runs its
// onComplete. A tween whose object was destroyed is dropped silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear,
	easeOutSine,
	easeInOutBack,
	easeInOutBounce,
	easeInOutExpo,
	easeSpring,
	clamp
}

public class LTDescr
{
	static int lastId;

	readonly int _id;
	// The ease of the tween; setEase sets it, and callers may also set it directly.
	public LeanTweenType tweenType = LeanTweenType.linear;

	internal GameObject target;
	internal float time;
	internal float delay;
	internal bool useEstimatedTime;
	internal Action onComplete;
	internal Action begin;          // reads the start value
	internal Action<float> apply;   // applies an eased fraction (may overshoot 0..1)
	internal Action finish;         // sets exactly the target value
	internal bool started;
	internal float passed;

	internal LTDescr(GameObject target, float time)
	{
		lastId++;
		_id = lastId;
		this.target = target;
		this.time = time;
	}

	public int id
	{
		get { return _id; }
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		tweenType = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	// Advances the tween by one frame; true when it is over (finished or its object is gone).
	internal bool Step()
	{
		if (target == null) {
			return true;
		}
		float dt = useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!started) {
			delay -= dt;
			if (delay > 0f) {
				return false;
			}
			dt = -delay;
			delay = 0f;
			started = true;
			if (begin != null) {
				begin();
			}
		}
		passed += dt;
		if (time <= 0f || passed >= time) {
			if (finish != null) {
				finish();
			}
			if (onComplete != null) {
				onComplete();
			}
			return true;
		}
		if (apply != null) {
			apply(LeanTween.Ease(tweenType, passed / time));
		}
		return false;
	}
}

public class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject runnerObject;

	// The hidden object whose Update drives every tween.
	internal sealed class Runner : MonoBehaviour
	{
		void Update()
		{
			LTDescr[] running = tweens.ToArray();
			foreach (LTDescr d in running) {
				bool over;
				try {
					over = d.Step();
				} catch (Exception e) {
					Debug.LogError(e);
					over = true;
				}
				if (over) {
					tweens.Remove(d);
				}
			}
		}
	}

	static LTDescr Push(GameObject target, float time)
	{
		if (runnerObject == null) {
			runnerObject = new GameObject("~LeanTween");
			runnerObject.AddComponent<Runner>();
			UnityEngine.Object.DontDestroyOnLoad(runnerObject);
		}
		LTDescr d = new LTDescr(target, time);
		tweens.Add(d);
		return d;
	}

	// A tween of a Vector3 value from its value at the start to `to`.
	static LTDescr PushVector(GameObject target, float time, Func<Vector3> read, Action<Vector3> write, Vector3 to)
	{
		LTDescr d = Push(target, time);
		Vector3 from = Vector3.zero;
		d.begin = delegate { from = read(); };
		d.apply = delegate(float e) { write(from + (to - from) * e); };
		d.finish = delegate { write(to); };
		return d;
	}

	// A tween of one float from its value at the start to `to`.
	static LTDescr PushFloat(GameObject target, float time, Func<float> read, Action<float> write, float to)
	{
		LTDescr d = Push(target, time);
		float from = 0f;
		d.begin = delegate { from = read(); };
		d.apply = delegate(float e) { write(from + (to - from) * e); };
		d.finish = delegate { write(to); };
		return d;
	}

	// A tween of a z euler angle that turns the short way round.
	static LTDescr PushAngleZ(GameObject target, Transform t, float time, float to)
	{
		LTDescr d = Push(target, time);
		float from = 0f;
		d.begin = delegate {
			from = t.localEulerAngles.z;
			float diff = (to - from) % 360f;
			if (diff > 180f) {
				diff -= 360f;
			} else if (diff < -180f) {
				diff += 360f;
			}
			from = to - diff;
		};
		d.apply = delegate(float e) { SetZ(t, from + (to - from) * e); };
		d.finish = delegate { SetZ(t, to); };
		return d;
	}

	static void SetZ(Transform t, float z)
	{
		Vector3 e = t.localEulerAngles;
		t.localEulerAngles = new Vector3(e.x, e.y, z);
	}

	static GameObject Of(RectTransform rect)
	{
		return rect == null ? null : rect.gameObject;
	}

	public static LTDescr descr(int id)
	{
		foreach (LTDescr d in tweens) {
			if (d.id == id) {
				return d;
			}
		}
		return null;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushVector(gameObject, time, () => t.position, v => t.position = v, to);
	}

	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return PushVector(Of(rectTrans), time, () => (Vector3)rectTrans.anchoredPosition,
			v => rectTrans.anchoredPosition = new Vector2(v.x, v.y), to);
	}

	public static LTDescr moveX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushFloat(gameObject, time, () => t.position.x,
			x => t.position = new Vector3(x, t.position.y, t.position.z), to);
	}

	public static LTDescr moveY(RectTransform rectTrans, float to, float time)
	{
		return PushFloat(Of(rectTrans), time, () => rectTrans.anchoredPosition.y,
			y => rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, y), to);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushFloat(gameObject, time, () => t.localPosition.x,
			x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), to);
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushFloat(gameObject, time, () => t.localPosition.y,
			y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), to);
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushVector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
	{
		return PushVector(Of(rectTrans), time, () => rectTrans.localScale, v => rectTrans.localScale = v, to);
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushFloat(gameObject, time, () => t.localScale.y,
			y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), to);
	}

	public static LTDescr rotate(RectTransform rectTrans, float to, float time)
	{
		return PushAngleZ(Of(rectTrans), rectTrans, time, to);
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		return PushAngleZ(gameObject, gameObject == null ? null : gameObject.transform, time, to);
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		return PushVector(gameObject, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to);
	}

	// Turns the local rotation by `add` degrees about `axis` (in local space) over the time.
	public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
	{
		Transform t = gameObject == null ? null : gameObject.transform;
		LTDescr d = Push(gameObject, time);
		Quaternion from = Quaternion.identity;
		d.begin = delegate { from = t.localRotation; };
		d.apply = delegate(float e) {
			t.localRotation = from;
			t.Rotate(axis, add * e);
		};
		d.finish = delegate {
			t.localRotation = from;
			t.Rotate(axis, add);
		};
		return d;
	}

	// Fades the alpha of the UI graphic on the rect transform.
	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		Graphic graphic = null;
		return PushFloat(Of(rectTrans), time,
			delegate {
				graphic = rectTrans.GetComponent<Graphic>();
				return graphic == null ? to : graphic.color.a;
			},
			delegate(float a) {
				if (graphic != null) {
					Color c = graphic.color;
					graphic.color = new Color(c.r, c.g, c.b, a);
				}
			}, to);
	}

	// The eased fraction for a linear fraction t in 0..1.
	internal static float Ease(LeanTweenType type, float t)
	{
		if (t < 0f) {
			t = 0f;
		} else if (t > 1f) {
			t = 1f;
		}
		switch (type) {
		case LeanTweenType.easeOutSine:
			return (float)Math.Sin(t * Math.PI / 2.0);
		case LeanTweenType.easeInOutBack: {
			float s = 1.70158f * 1.525f;
			float u = t * 2f;
			if (u < 1f) {
				return 0.5f * (u * u * ((s + 1f) * u - s));
			}
			u -= 2f;
			return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
		}
		case LeanTweenType.easeInOutBounce:
			if (t < 0.5f) {
				return (1f - BounceOut(1f - 2f * t)) * 0.5f;
			}
			return (1f + BounceOut(2f * t - 1f)) * 0.5f;
		case LeanTweenType.easeInOutExpo:
			if (t <= 0f) {
				return 0f;
			}
			if (t >= 1f) {
				return 1f;
			}
			if (t < 0.5f) {
				return (float)Math.Pow(2.0, 20.0 * t - 10.0) * 0.5f;
			}
			return (2f - (float)Math.Pow(2.0, -20.0 * t + 10.0)) * 0.5f;
		case LeanTweenType.easeSpring:
			return ((float)Math.Sin(t * Math.PI * (0.2 + 2.5 * t * t * t)) * (float)Math.Pow(1.0 - t, 2.2) + t)
				* (1f + 1.2f * (1f - t));
		default:
			// linear and clamp: the plain fraction, kept within 0..1
			return t;
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) {
			return 7.5625f * t * t;
		}
		if (t < 2f / 2.75f) {
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f) {
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
