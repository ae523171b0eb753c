/*
 * Base for scene tests. The constructor resets UnityHost and starts a Host that writes to an
 * in-memory screen. Run executes command lines and returns what they printed, and the static
 * helpers find objects by hierarchy path. Dispose fails the test if any exception was recorded
 * while it ran.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using Logic.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Kingdom.Tests.Presentation
{
	/// <summary>
	/// The start's scene, driven by the start's own commands.
	/// </summary>
	public abstract class SceneFixture : IDisposable
	{
		readonly StringWriter screen = new StringWriter();
		protected readonly Host host;

		protected SceneFixture()
		{
			UnityHost.Reset();
			host = new Host(screen);
			host.Start();
		}

		public void Dispose()
		{
			// Exceptions are copied and UnityHost is reset before the assertion, so a failing test
			// still leaves a clean state for the next one.
			var thrown = UnityHost.exceptions.ToArray();
			UnityHost.Reset();
			Assert.Empty(thrown);
		}

		protected string Run(params string[] lines)
		{
			// Clearing the buffer makes the returned text hold only these lines' output.
			screen.GetStringBuilder().Clear();
			foreach (string line in lines)
				host.Execute(line);
			return screen.ToString();
		}

		protected static T Game<T>() where T : Component { return Host.Find("Game").GetComponent<T>(); }
		protected static GameCore core { get { return Game<GameCoreComponent>().core; } }
		/// <summary>
		/// A missing object counts as not shown. Text has no such guard.
		/// </summary>
		protected static bool Shown(string path) { var o = Host.Find(path); return o != null && o.activeInHierarchy; }
		protected static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }
		protected const string Trainers = "_GUIRoot/windows/trainers/items/", Visitor = "_GUIRoot/hud/personPanel/visitor/", Trainer = "_GUIRoot/hud/personPanel/trainer/";

		protected static global::Logic.Persons.Person Person(string name) { return core.persons.persons.Values.Single(p => p.name == name); }

		protected static void Complete(string visitor)
		{
			// Every objective's done count is set to its goal, which makes the quest claimable.
			foreach (var o in ((global::Logic.Persons.PersonVisitor)Person(visitor)).visitorQuest.objectives)
				o.data.iterationsDone = o.data.iterationsGoal;
		}

		/// <summary>
		/// Hire hires the first trainer and closes the message that follows. Assign then gives a
		/// visitor to that trainer.
		/// </summary>
		protected void Hire()
		{
			Run("click _GUIRoot/hud/btnTrainers", "click " + Trainers + "item0/hire/btnHire", "click _GUIRoot/tutorial/modalMsgView/btnClose");
		}

		protected void Assign(string visitor)
		{
			Run("click Club/" + visitor, "click " + Visitor + "btnAssignTrainer", "click " + Trainers + "item0/btnAssign");
		}
	}
}
