/*
 * Static events taking one, two, three or five arguments. Static members belong to each
 * constructed generic type, so every distinct type-argument list keeps its own subscriber list.
 * Send runs the subscribers synchronously in the caller's thread.
 */
using System;

namespace Core.EventSystem
{
	/// <summary>
	/// TDelegate only tags the event: each constructed type has its own static Event.
	/// </summary>
	public abstract class StaticEvent<TDelegate, T1>
	{
		public static event Action<T1> Event;

		public static void Send(T1 arg1)
		{
			// With no subscribers nothing is called; an exception thrown by one handler skips the
			// later handlers and reaches the sender.
			Event?.Invoke(arg1);
		}
	}

	public abstract class StaticEvent<TDelegate, T1, T2>
	{
		public static event Action<T1, T2> Event;

		public static void Send(T1 arg1, T2 arg2)
		{
			Event?.Invoke(arg1, arg2);
		}
	}

	public abstract class StaticEvent<TDelegate, T1, T2, T3>
	{
		public static event Action<T1, T2, T3> Event;

		public static void Send(T1 arg1, T2 arg2, T3 arg3)
		{
			Event?.Invoke(arg1, arg2, arg3);
		}
	}

	public abstract class StaticEvent<TDelegate, T1, T2, T3, T4, T5>
	{
		public static event Action<T1, T2, T3, T4, T5> Event;

		public static void Send(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
		{
			Event?.Invoke(arg1, arg2, arg3, arg4, arg5);
		}
	}
}
