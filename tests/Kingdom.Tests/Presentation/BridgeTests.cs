using System;
using BridgeBinder;
using UnityEngine;
using Xunit;

namespace Kingdom.Tests.Presentation
{
	public class BridgeTests : IDisposable
	{
		public class PingLogic : MonoBehaviour
		{
			public event Action<int> Ping;
			public void Send(int value) { Ping(value); }
		}

		public class PresenterBase : MonoBehaviour
		{
			public PingLogic logic;
			[BindBridgeSubscribe]
			private void Subscribe(PingLogic logic) { this.logic = logic; }
		}

		[BindBridgeInterface(typeof(PingLogic))]
		public class Presenter : PresenterBase
		{
			public bool boundAtStart;
			public int pinged;
			private void Start() { boundAtStart = logic != null; }
			[BindBridgeEvent("Ping")]
			private void OnPing(int value) { pinged += value; }
		}

		public BridgeTests() { UnityHost.Reset(); }
		public void Dispose() { UnityHost.Reset(); }

		[Fact]
		public void BindsSubscribeMethodsOfBasesAndEventsBeforeStart()
		{
			var go = new GameObject("game");
			var logic = go.AddComponent<PingLogic>();
			var presenter = new GameObject("presentation").AddComponent<Presenter>();
			go.AddComponent<Bridge>();

			UnityHost.RunFrame(0.1f);
			logic.Send(3);

			Assert.Same(logic, presenter.logic);
			Assert.True(presenter.boundAtStart);
			Assert.Equal(3, presenter.pinged);
		}

		[Fact]
		public void LeavesAPresenterUnboundWhenItsLogicIsMissing()
		{
			var presenter = new GameObject("presentation").AddComponent<Presenter>();
			presenter.gameObject.AddComponent<Bridge>();

			Assert.Null(presenter.logic);
			Assert.Empty(UnityHost.exceptions);
		}
	}
}
