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

		// README sessions fed to the start on standard input, with what they print.
		[Theory]
		[InlineData("click _GUIRoot/hud/btnTrainers|show _GUIRoot/windows/trainers/items/item0/hire/hirePrice|show _GUIRoot/windows/trainers/items/item1/hire/btnHire",
			"hirePrice: 100|btnHire (hidden)")]
		[InlineData("click _GUIRoot/hud/btnTrainers|click _GUIRoot/windows/trainers/items/item0/hire/btnHire|click _GUIRoot/tutorial/modalMsgView/btnClose|click _GUIRoot/hud/personPanel/trainer/btnInfo|click _GUIRoot/windows/trainerInfo/rename|type  Jr||show _GUIRoot/windows/trainerInfo/name",
			"name: Mike Jr")]
		[InlineData("wait 20|click Club/Visitor 2|click _GUIRoot/hud/personPanel/visitor/btnKick|show _GUIRoot/windows/confirmWnd/message|click _GUIRoot/windows/confirmWnd/btnConfirm|wait 30|show Club/Visitor 2",
			"message: Send this visitor away?|nothing at Club/Visitor 2")]
		[InlineData("click _GUIRoot/hud/btnStyle|key Escape|show _GUIRoot/windows/styleWindow|click _GUIRoot/hud/storage|button Cancel|show _GUIRoot/windows/storage|jump",
			"styleWindow (hidden)|storage (hidden)|unknown command: jump")]
		public void ReadmeSessionsPrintWhatTheReadmeShows(string script, string printed)
		{
			var input = Console.In;
			var output = Console.Out;
			var screen = new StringWriter();
			try
			{
				Console.SetIn(new StringReader(script.Replace('|', '\n')));
				Console.SetOut(screen);
				Program.Main();
			}
			finally
			{
				Console.SetIn(input);
				Console.SetOut(output);
			}
			Assert.Equal(printed.Replace('|', '\n') + "\n", screen.ToString().Replace("\r", ""));
			Assert.Empty(UnityHost.exceptions);
		}
	}
}
