// Replacement for iTween, the tween library: only the calls that src/ makes, written from them.
// Each tween is a component on the tweened object and advances on the engine's frames.
using System;
using System.Collections;
using UnityEngine;

// This Class handles one running tween, and the static calls that start, stop and count them
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutSine,
		easeOutQuad,
		easeOutBounce,
		easeOutSine,
		easeInSine,
		easeOutElastic
	}

	#region Member Vars
	private Hashtable m_Args = null;
	private bool      m_IsPunch = false;
	private float     m_Elapsed = 0.0f;
	private Vector3   m_StartScale;
	#endregion

	#region Public Functions
	// Tweens a float from "from" to "to", sending each eased value to "onupdate" by name.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	// Shakes the scale by "amount", dying down to where it began.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	// Ends the object's tweens with no callback.
	public static void Stop(GameObject target)
	{
		foreach(Component c in target.Components)
		{
			if(c is iTween)
			{
				target.RemoveComponent(c);
			}
		}
	}

	public static int Count(GameObject target)
	{
		return Array.FindAll(target.Components, c => c is iTween).Length;
	}
	#endregion

	#region Unity Functions
	private void Update()
	{
		m_Elapsed += Time.deltaTime;

		float delay = Arg("delay", 0.0f);
		if(m_Elapsed < delay)
		{
			return;
		}

		float time    = Arg("time", 1.0f);
		float percent = time > 0.0f ? Math.Min((m_Elapsed - delay) / time, 1.0f) : 1.0f;

		if(m_IsPunch)
		{
			float shake = (float)(Math.Sin(percent * Math.PI * 6.0) * (1.0 - percent));
			transform.localScale = m_StartScale + (Vector3)m_Args["amount"] * shake;
		}
		else
		{
			float eased = Ease((EaseType)m_Args["easeType"], percent);
			Send("onupdate", Mathf.LerpUnclamped((float)m_Args["from"], (float)m_Args["to"], eased));
		}

		if(percent >= 1.0f)
		{
			gameObject.RemoveComponent(this);
			Send("oncomplete", null);
		}
	}
	#endregion

	#region Helper Functions
	private static void Launch(GameObject target, Hashtable args, bool isPunch)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args       = args;
		tween.m_IsPunch    = isPunch;
		tween.m_StartScale = target.transform.localScale;
	}

	private float Arg(string key, float defaultValue)
	{
		return m_Args.ContainsKey(key) ? (float)m_Args[key] : defaultValue;
	}

	// With no target given, the tweened object gets the callback.
	private void Send(string key, object value)
	{
		string method = m_Args[key] as string;
		if(method != null)
		{
			GameObject target = m_Args[key + "target"] as GameObject ?? gameObject;
			target.SendMessage(method, value);
		}
	}

	private static float Ease(EaseType type, float t)
	{
		if(t >= 1.0f)
		{
			return 1.0f;
		}

		switch(type)
		{
			case EaseType.easeOutQuad:
				return 1.0f - (1.0f - t) * (1.0f - t);
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Math.PI / 2.0);
			case EaseType.easeInSine:
				return 1.0f - (float)Math.Cos(t * Math.PI / 2.0);
			case EaseType.easeOutElastic:
				return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t * 10.0 - 0.75) * 2.0 * Math.PI / 3.0) + 1.0);
			case EaseType.easeOutBounce:
				return Bounce(t);
			default: // easeInOutSine
				return (float)(1.0 - Math.Cos(t * Math.PI)) / 2.0f;
		}
	}

	// Four falling arcs, each smaller, landing at 1.
	private static float Bounce(float t)
	{
		const float n = 7.5625f;
		const float d = 2.75f;

		if(t < 1.0f / d)
		{
			return n * t * t;
		}
		if(t < 2.0f / d)
		{
			t -= 1.5f / d;
			return n * t * t + 0.75f;
		}
		if(t < 2.5f / d)
		{
			t -= 2.25f / d;
			return n * t * t + 0.9375f;
		}
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
	#endregion
}
