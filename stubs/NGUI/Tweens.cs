// Stand-in for NGUI's tweens (IgnoreTimeScale, UITweener, TweenPosition/Scale/Rotation/Color/Alpha/Transform):
// they run in real frame time, ignoring Time.timeScale; a Once play that ends disables the tween and sends
// callWhenFinished to eventReceiver with the tween's object name. No animation curves, delays or tween groups.
using System;
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	[NonSerialized] float mLast = -1f;

	protected virtual void OnEnable()
	{
		mLast = Time.realtimeSinceStartup;
	}

	// The real time since the last call (or since the behaviour was enabled).
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLast < 0f ? 0f : now - mLast;
		mLast = now;
		return delta;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	[NonSerialized] float mFactor;
	[NonSerialized] bool mForward = true;

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	// Play toward the other end.
	public void Toggle()
	{
		Play(mFactor <= 0f);
	}

	// Back to the start of the current direction.
	public void Reset()
	{
		mFactor = mForward ? 0f : 1f;
		Sample();
	}

	void Update()
	{
		float step = UpdateRealTimeDelta() / Math.Max(duration, 0.0001f);
		mFactor += mForward ? step : -step;
		if (mForward ? mFactor >= 0.9999f : mFactor <= 0.0001f)
		{
			mFactor = mForward ? 1f : 0f;
			Sample();
			enabled = false;
			if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, gameObject.name, SendMessageOptions.DontRequireReceiver);
			return;
		}
		Sample();
	}

	void Sample()
	{
		float t = mFactor;
		if (method == Method.EaseIn)
			t = 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
		else if (method == Method.EaseOut)
			t = Mathf.Sin(t * Mathf.PI * 0.5f);
		else if (method == Method.EaseInOut)
			t = (1f - Mathf.Cos(t * Mathf.PI)) * 0.5f;
		OnUpdate(t);
	}

	protected abstract void OnUpdate(float factor);

	// Adds the tween or reuses the one there, and plays it once from its start (its callback kept).
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
			tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.mFactor = 0f;
		tween.mForward = true;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from * (1f - f) + to * f;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = from * (1f - f) + to * f;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

// Euler angles, interpolated angle by angle (so a turn of 360 degrees turns).
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f);
	}
}

// Colour of the widget on the same object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		// Without a UIWidget this tween changes nothing here; NGUI's TweenColor also tints a
		// renderer's material or a light.
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.color = Color.Lerp(from, to, f);
	}
}

// Alpha of the widget on the same object, or else of the widgets under it (as a panel's alpha).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		UIWidget widget = GetComponent<UIWidget>();
		UIWidget[] widgets = widget != null ? new UIWidget[] { widget } : GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets)
			w.alpha = from * (1f - f) + to * f;
	}
}

// World position and rotation, and local scale, from one transform's to another's (both must be set).
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float f)
	{
		if (from == null || to == null)
			return;
		transform.position = from.position * (1f - f) + to.position * f;
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, f);
		transform.localScale = from.localScale * (1f - f) + to.localScale * f;
	}
}
