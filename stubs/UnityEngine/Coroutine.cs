// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitUntil, WaitWhile (the host engine is not rebuilt here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
		public override bool keepWaiting => predicate();
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		double resumeAt;
		int lastFrame = -1;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		// Steps until the routine yields something to wait on; nested enumerators start (and may end) at once.
		internal void Run()
		{
			lastFrame = Time.frameCount;
			try
			{
				while (stack.Count > 0 && !done)
				{
					IEnumerator e = stack.Peek();
					if (!e.MoveNext()) { stack.Pop(); continue; }
					object y = e.Current;
					if (y is IEnumerator nested) { stack.Push(nested); continue; }
					if (y is Coroutine c && c.done) continue;
					wait = y;
					resumeAt = y is WaitForSeconds w ? Time.now + w.seconds : 0;
					return;
				}
			}
			catch (Exception ex) { UnityHost.Report(ex); }
			done = true;
			// Like Unity, a routine waiting on this one resumes as soon as it ends.
			foreach (Coroutine co in UnityHost.coroutines.ToArray())
				if (co.wait == this && !co.done && co.owner != null && co.owner.gameObject.activeInHierarchy) { co.wait = null; co.Run(); }
		}

		internal void Tick()
		{
			if (done) return;
			if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (lastFrame == Time.frameCount) return;
			if (wait is Coroutine c && !c.done) return;
			if (wait is WaitForSeconds && Time.now + 1e-6 < resumeAt) return;
			wait = null;
			Run();
		}
	}
}
