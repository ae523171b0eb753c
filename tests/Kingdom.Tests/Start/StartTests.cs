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

		// The README's session of job 24 (without its btnClose line), fed to the start on standard input, with what it prints.
		[Fact]
		public void ReadmeSessionPrintsWhatTheReadmeShows()
		{
			var input = Console.In;
			var output = Console.Out;
			var screen = new StringWriter();
			try
			{
				Console.SetIn(new StringReader("click _GUIRoot/hud/btnStyle\nkey Escape\nshow _GUIRoot/windows/styleWindow\n"
					+ "click _GUIRoot/hud/storage\nbutton Cancel\nshow _GUIRoot/windows/storage"));
				Console.SetOut(screen);
				Program.Main();
			}
			finally
			{
				Console.SetIn(input);
				Console.SetOut(output);
			}
			Assert.Equal("styleWindow (hidden)\nstorage (hidden)\n", screen.ToString().Replace("\r", ""));
			Assert.Empty(UnityHost.exceptions);
		}
	}
}
