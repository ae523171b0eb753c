using UnityEngine;
using UnityEngine.Events;
using View.Actions;
using Xunit;

namespace Kingdom.Tests.Actions
{
	public class ActionsTests : System.IDisposable
	{
		public ActionsTests()
		{
			UnityHost.Reset();
		}

		public void Dispose()
		{
			UnityHost.Reset();
		}

		/// <summary>
		/// The listeners bump slots 0, 1 and 2 for held, down and up, so one Assert.Equal on the
		/// array checks all three events.
		/// </summary>
		private static int[] Count(UnityEvent held, UnityEvent down, UnityEvent up)
		{
			var counts = new int[3];
			held.AddListener(() => counts[0]++);
			down.AddListener(() => counts[1]++);
			up.AddListener(() => counts[2]++);
			return counts;
		}

		[Fact]
		public void KeyInputHandlerFiresOnDownHeldAndUp()
		{
			var handler = new GameObject("keys").AddComponent<KeyInputHandler>();
			handler.keyCodes = new[] { KeyCode.None, KeyCode.Space, KeyCode.Return };
			handler.onKeyHeld = new UnityEvent();
			handler.onKeyDown = new UnityEvent();
			handler.onKeyUp = new UnityEvent();
			var counts = Count(handler.onKeyHeld, handler.onKeyDown, handler.onKeyUp);

			// Two keys go down together, yet each event counts once a frame. Input.EndFrame clears
			// the down set after frame one, so frame two adds only to held.
			UnityHost.SetKey(KeyCode.Space, true);
			UnityHost.SetKey(KeyCode.Return, true);
			UnityHost.RunFrame(0.1f);
			Assert.Equal(new[] { 1, 1, 0 }, counts);
			UnityHost.RunFrame(0.1f);
			Assert.Equal(new[] { 2, 1, 0 }, counts);
			UnityHost.SetKey(KeyCode.Space, false);
			UnityHost.SetKey(KeyCode.Return, false);
			// Released keys sit in the up set for one frame, so up reaches 1 while held stays at
			// 2.
			UnityHost.RunFrame(0.1f);
			Assert.Equal(new[] { 2, 1, 1 }, counts);
		}

		[Fact]
		public void ButtonInputHandlerFiresOnDownHeldAndUp()
		{
			var handler = new GameObject("buttons").AddComponent<ButtonInputHandler>();
			handler.buttonNames = new[] { "", "Submit" };
			handler.onButtonHeld = new UnityEvent();
			handler.onButtonDown = new UnityEvent();
			handler.onButtonUp = new UnityEvent();
			var counts = Count(handler.onButtonHeld, handler.onButtonDown, handler.onButtonUp);

			UnityHost.SetButton("Submit", true);
			UnityHost.RunFrame(0.1f);
			UnityHost.RunFrame(0.1f);
			UnityHost.SetButton("Submit", false);
			UnityHost.RunFrame(0.1f);
			Assert.Equal(new[] { 2, 1, 1 }, counts);
		}

		[Fact]
		public void InputHandlersSwitchOffWithAnUnusableList()
		{
			var go = new GameObject("input");
			var keys = go.AddComponent<KeyInputHandler>();
			keys.keyCodes = new[] { KeyCode.None };
			keys.onKeyDown = new UnityEvent();
			var buttons = go.AddComponent<ButtonInputHandler>();
			// Three unusable handlers are set up: one listing only None, one listing only empty or
			// null names, and one with no events assigned. Each must end disabled after one frame.
			buttons.buttonNames = new[] { "", null };
			buttons.onButtonDown = new UnityEvent();
			var noEvents = go.AddComponent<ButtonInputHandler>();
			noEvents.buttonNames = new[] { "Submit" };

			UnityHost.RunFrame(0.1f);
			Assert.False(keys.enabled);
			Assert.False(buttons.enabled);
			Assert.False(noEvents.enabled);
		}

		[Fact]
		public void AutoDestroyerRemovesItsObjectOnItsFirstUpdate()
		{
			var go = new GameObject("temporary");
			go.AddComponent<AutoDestroyer>();
			UnityHost.RunFrame(0.1f);
			// One frame runs Start and then Update. A destroyed UnityEngine.Object compares equal
			// to null.
			Assert.True(go == null);
		}

		[Fact]
		public void AutoDisableTurnsItsObjectOffOnceEveryOtherObjectIsOff()
		{
			var first = new GameObject("first");
			var second = new GameObject("second");
			var go = new GameObject("follower");
			go.AddComponent<AutoDisableWhenAllOtherObjectsDisabled>().otherObjects = new[] { first, second };

			first.SetActive(false);
			UnityHost.RunFrame(0.1f);
			Assert.True(go.activeSelf);
			second.SetActive(false);
			UnityHost.RunFrame(0.1f);
			Assert.False(go.activeSelf);
			// The host skips Update on objects that are inactive in hierarchy, so once the
			// follower is off it cannot turn itself back on.
			first.SetActive(true);
			UnityHost.RunFrame(0.1f);
			Assert.False(go.activeSelf);
		}
	}
}
