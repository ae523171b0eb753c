// Stand-in for the LeanTween tween library (LeanTween, LTDescr): linear tweens advanced by the stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens sit in one static list that Update steps by the frame time, easing linearly: each waits
/// out its delay, reads its start value once, applies the fraction, and at a leg's end either
/// reverses for ping-pong or completes and leaves the list; cancelling or destroying the target
/// ends it without the completion callback.
/// </summary>
public class LTDescr
{
	internal GameObject target;
	internal bool hasTarget, started, done, backwards;
	internal float from, to, time, delay, elapsed;
	internal int legsLeft = 1;
	// A tween whose object was destroyed is over.
	internal bool live => !done && !(hasTarget && target == null);
	internal Action begin, complete;
	internal Action<float> apply, update;

	public int id { get; internal set; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { update = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { complete = onComplete; return this; }
	// loops n: n there-and-back runs; -1 or 0: forever.
	public LTDescr setLoopPingPong(int loops) { legsLeft = loops <= 0 ? -1 : loops * 2; return this; }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int nextId;

	static LTDescr Add(GameObject target, float from, float to, float time)
	{
		LTDescr d = new LTDescr { id = ++nextId, target = target, hasTarget = (object)target != null, from = from, to = to, time = time };
		tweens.Add(d);
		return d;
	}
	public static LTDescr value(float from, float to, float time) => Add(null, from, to, time);
	public static LTDescr value(GameObject gameObject, float from, float to, float time) => Add(gameObject, from, to, time);
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr d = Add(gameObject, 0, 1, time);
		Vector3 start = Vector3.zero;
		d.begin = () => start = gameObject.transform.position;
		d.apply = k => gameObject.transform.position = Vector3.Lerp(start, to, k);
		return d;
	}
	// Turns along the shortest arc to the rotation given by the Euler angles.
	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr d = Add(gameObject, 0, 1, time);
		Quaternion start = Quaternion.identity, end = Quaternion.Euler(to);
		d.begin = () => start = gameObject.transform.rotation;
		d.apply = k => gameObject.transform.rotation = Quaternion.Slerp(start, end, k);
		return d;
	}
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr d = Add(gameObject, 0, 1, time);
		Vector3 start = Vector3.one;
		d.begin = () => start = gameObject.transform.localScale;
		d.apply = k => gameObject.transform.localScale = Vector3.Lerp(start, to, k);
		return d;
	}

	public static bool isTweening(int uniqueId) => tweens.Exists(t => t.id == uniqueId && t.live);
	public static void cancel(int uniqueId) { foreach (LTDescr t in tweens) if (t.id == uniqueId) t.done = true; }
	public static void cancel(GameObject gameObject) { foreach (LTDescr t in tweens) if (t.target == (object)gameObject) t.done = true; }

	internal static void Clear() => tweens.Clear();

	// Run by UnityHost.RunFrame after LateUpdate.
	internal static void Update(float dt)
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			if (!t.live) { t.done = true; continue; }
			float step = dt;
			if (t.delay > 0) { t.delay -= dt; if (t.delay > 0) continue; step = -t.delay; t.delay = 0; }
			if (!t.started) { t.started = true; t.begin?.Invoke(); }
			t.elapsed += step;
			float p = t.time > 0 ? Mathf.Clamp01(t.elapsed / t.time) : 1f;
			float k = t.backwards ? 1f - p : p;
			t.apply?.Invoke(k);
			t.update?.Invoke(t.from + (t.to - t.from) * k);
			if (p < 1f) continue;
			if (t.legsLeft > 0) t.legsLeft--;
			if (t.legsLeft == 0) { t.done = true; t.complete?.Invoke(); }
			else { t.backwards = !t.backwards; t.elapsed = Math.Max(0f, t.elapsed - t.time); }
		}
		tweens.RemoveAll(t => t.done);
	}
}
