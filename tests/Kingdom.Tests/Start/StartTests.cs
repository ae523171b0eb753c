using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Kingdom.Tests.Start
{
	public class StartTests : IDisposable
	{
		public StartTests()
		{
			UnityHost.Reset();
		}

		public void Dispose()
		{
			UnityHost.Reset();
		}

		[Fact]
		public void TheSceneRunsFramesAndShowsTheHud()
		{
			var screen = new StringWriter();
			var host = new Host(screen);
			host.Start();

			host.Execute("wait 20");
			host.Execute("click Club/Visitor 1");
			host.Execute("show _GUIRoot/hud");

			Assert.Empty(UnityHost.exceptions);
			string shown = screen.ToString();
			Assert.Contains("btnTrainers [button]", shown);
			Assert.Contains("items: 4/20", shown);
			Assert.Contains("name: Visitor 1", shown);
		}
	}
}
