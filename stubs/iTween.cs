// Replacement for iTween: only the calls that src/ makes, written from them.
using System;
using System.Collections;
using UnityEngine;

// This Class handles one running tween, a component on the tweened object
public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine, easeOutQuad, easeOutBounce, easeOutSine, easeInSine, easeOutElastic }

	private Hashtable m_Args;
	private float m_Elapsed;
	private Vector3 m_StartScale;

	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args);

	// Shakes the scale by "amount", dying down to where it began
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args);

	public static void Stop(GameObject target) => target.m_Components.RemoveAll(c => c is iTween);

	public static int Count(GameObject target) => target.m_Components.FindAll(c => c is iTween).Count;

	private static void Launch(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		tween.m_StartScale = target.transform.localScale;
	}

	private void Update()
	{
		float delay = m_Args.ContainsKey("delay") ? (float)m_Args["delay"] : 0.0f;
		float t = Math.Clamp(((m_Elapsed += Time.deltaTime) - delay) / (float)m_Args["time"], 0.0f, 1.0f);
		if(m_Elapsed < delay)
		{
			return;
		}

		if(m_Args.ContainsKey("amount"))
		{
			transform.localScale = m_StartScale + (Vector3)m_Args["amount"] * (float)(Math.Sin(t * Math.PI * 6.0) * (1.0 - t));
		}
		else
		{
			Send("onupdate", Mathf.LerpUnclamped((float)m_Args["from"], (float)m_Args["to"], Ease((EaseType)m_Args["easeType"], t)));
		}

		if(t >= 1.0f)
		{
			gameObject.m_Components.Remove(this);
			Send("oncomplete", null);
		}
	}

	// With no target given, the tweened object gets the callback
	private void Send(string key, object value)
	{
		if(m_Args[key] is string method)
		{
			(m_Args[key + "target"] as GameObject ?? gameObject).SendMessage(method, value);
		}
	}

	// Each ends exactly at 1
	private static float Ease(EaseType type, float t)
	{
		double x = t, halfPi = Math.PI / 2.0;
		switch(t >= 1.0f ? EaseType.easeOutQuad : type)
		{
			case EaseType.easeOutQuad: return 1.0f - (1.0f - t) * (1.0f - t);
			case EaseType.easeOutSine: return (float)Math.Sin(x * halfPi);
			case EaseType.easeInSine: return (float)(1.0 - Math.Cos(x * halfPi));
			case EaseType.easeInOutSine: return (float)(1.0 - Math.Cos(x * Math.PI)) / 2.0f;
			case EaseType.easeOutElastic: return (float)(Math.Pow(2.0, -10.0 * x) * Math.Sin((x * 10.0 - 0.75) * 2.0 * Math.PI / 3.0) + 1.0);
		}

		// easeOutBounce: four falling arcs, each smaller, landing at 1
		int arc = x < 1.0 / 2.75 ? 0 : x < 2.0 / 2.75 ? 1 : x < 2.5 / 2.75 ? 2 : 3;
		x -= new[] { 0.0, 1.5, 2.25, 2.625 }[arc] / 2.75;
		return (float)(7.5625 * x * x + new[] { 0.0, 0.75, 0.9375, 0.984375 }[arc]);
	}
}
