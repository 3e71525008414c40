// Replacement for NGUI's tweens and EventDelegate, written from the scripts' calls: an enabled
// tween advances each frame; at its end it sets the end value, turns itself off, then calls onFinished.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;
	MonoBehaviour mbTarget;
	string strMethod;

	public EventDelegate(Callback call) { callback = call; }
	/// <summary>The preset form: a method of a component, as set in a prefab.</summary>
	public EventDelegate(MonoBehaviour target, string methodName) { mbTarget = target; strMethod = methodName; }

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	public void Execute()
	{
		if (callback != null) callback();
		else if (mbTarget) mbTarget.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mbTarget, null);
	}

	internal EventDelegate CloneFor(Dictionary<object, object> dicMap)
	{
		if (mbTarget != null)
			return new EventDelegate(dicMap.ContainsKey(mbTarget) ? (MonoBehaviour)dicMap[mbTarget] : mbTarget, strMethod);
		if (callback.Target != null && dicMap.ContainsKey(callback.Target))
			return new EventDelegate((Callback)Delegate.CreateDelegate(typeof(Callback), dicMap[callback.Target], callback.Method));
		return new EventDelegate(callback);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float factor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int iDirection = 1;

	protected abstract void OnUpdate(float f);

	void Update()
	{
		factor += iDirection * Time.deltaTime / (duration > 0 ? duration : 0.0001f);
		bool bEnd = iDirection > 0 ? factor >= 1 : factor <= 0;
		if (bEnd) factor = iDirection > 0 ? 1 : 0;
		OnUpdate(factor);
		if (!bEnd) return;
		enabled = false;
		foreach (EventDelegate ed in onFinished.ToArray()) ed.Execute();
	}

	public void ResetToBeginning()
	{
		factor = iDirection > 0 ? 0 : 1;
		OnUpdate(factor);
	}

	public void PlayReverse()
	{
		iDirection = -1;
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;
	protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}
