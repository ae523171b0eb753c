/*
 * Runs a scene from text commands and prints what the scene shows. Start calls UnityHost.Reset,
 * builds the objects with Scene.Build and runs one frame. Execute takes the first word of a line
 * as the verb and the rest as its argument, then sends it to wait, click, key, button, type or
 * show. Most commands end by running frames of FrameTime seconds, so the scene has reacted before
 * the next command arrives. Find resolves slash paths from UnityHost.roots, and Show writes the
 * active hierarchy to the writer passed to the constructor.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Unity's part: runs frames and hands the player's commands (wait, click, key, button, type, show) to the scene.
	/// </summary>
	public class Host
	{
		/// <summary>
		/// Seconds that each simulated frame advances; Wait, Click, Press and EndTyping all step by
		/// this amount.
		/// </summary>
		public const float FrameTime = 0.1f;

		private readonly TextWriter output;

		public Host(TextWriter output)
		{
			this.output = output;
		}

		public void Start()
		{
			UnityHost.Reset();
			Scene.Build();
			UnityHost.RunFrame(FrameTime);
		}

		public void Execute(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank line ends typing: the focused input field, if any, is deactivated.
			if (words.Length == 0)
			{
				EndTyping();
				return;
			}
			// The argument is everything after the verb with inner spaces kept, so "click Visitor
			// 1" gives "Visitor 1".
			string argument = line.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
			case "wait":
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "click":
				// Names may hold spaces ("Visitor 1"): two trailing numbers are the world point.
				float x, z;
				// "click Floor 2.5 -1" has four words and gives path "Floor" and point (2.5, 0,
				// -1). "click Visitor 1" has only three words, so it takes the else branch with
				// path "Visitor 1".
				if (words.Length > 3 && Number(words[words.Length - 2], out x) && Number(words[words.Length - 1], out z))
					Click(string.Join(" ", words.Skip(1).Take(words.Length - 3)), new Vector3(x, 0f, z));
				else
					Click(argument, Vector3.zero);
				break;
			case "key":
				// The argument must be a KeyCode member name, otherwise Enum.Parse throws.
				Press(down => UnityHost.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), argument), down));
				break;
			case "button":
				Press(down => UnityHost.SetButton(argument, down));
				break;
			case "type":
				var input = FocusedInput();
				if (input != null)
					input.text += line.TrimStart().Substring(4).TrimStart(' ').Length == 0 ? "" : line.TrimStart().Substring(5);
				break;
			case "show":
				if (words.Length == 1)
					Show(null);
				else if (Find(argument) == null)
					output.WriteLine("nothing at " + argument);
				else
					Show(Find(argument));
				break;
			default:
				output.WriteLine("unknown command: " + words[0]);
				break;
			}
		}

		public void Wait(float seconds)
		{
			// The small margin keeps float drift from adding a frame: Wait(0.2) runs 2 frames and
			// Wait(0.25) runs 3.
			for (float time = 0f; time < seconds - 0.0001f; time += FrameTime)
				UnityHost.RunFrame(FrameTime);
		}

		private static bool Number(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>
		/// The first segment matches the first root with that name, and the rest is a relative
		/// Transform.Find path. Inactive objects are returned too, so callers check
		/// activeInHierarchy.
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			var root = UnityHost.roots.FirstOrDefault(o => o.name == names[0]);
			if (root == null || names.Length == 1)
				return root;
			var child = root.transform.Find(string.Join("/", names.Skip(1)));
			return child == null ? null : child.gameObject;
		}

		private void Click(string path, Vector3 worldPoint)
		{
			var target = Find(path);
			if (target == null || !target.activeInHierarchy)
			{
				output.WriteLine("nothing to click at " + path);
				return;
			}
			var eventData = new PointerEventData();
			// Handlers read the click position from pointerPressRaycast; it is Vector3.zero when
			// the command gave no coordinates.
			eventData.pointerPressRaycast = new RaycastResult { worldPosition = worldPoint, gameObject = target };
			// A Button takes precedence, and other click handlers on the same object are then not
			// called.
			var button = target.GetComponent<Button>();
			if (button != null)
				button.OnPointerClick(eventData);
			else
				foreach (var handler in target.GetComponents<IPointerClickHandler>())
					handler.OnPointerClick(eventData);
			UnityHost.RunFrame(FrameTime);
		}

		/// <summary>
		/// Holds the input down for one frame and releases it for the next, so handlers see both
		/// the press and the release.
		/// </summary>
		private static void Press(Action<bool> set)
		{
			set(true);
			UnityHost.RunFrame(FrameTime);
			set(false);
			UnityHost.RunFrame(FrameTime);
		}

		private static InputField FocusedInput()
		{
			return UnityHost.all.Where(o => o != null && o.activeInHierarchy)
				.Select(o => o.GetComponent<InputField>()).FirstOrDefault(i => i != null && i.isFocused);
		}

		private static void EndTyping()
		{
			var input = FocusedInput();
			if (input != null)
			{
				input.DeactivateInputField();
				UnityHost.RunFrame(FrameTime);
			}
		}

		private void Show(GameObject root)
		{
			// A hidden root prints only its name with "(hidden)" and none of its children.
			if (root != null && !root.activeInHierarchy)
				output.WriteLine(root.name + " (hidden)");
			else if (root != null)
				Show(root.transform, 0);
			else
				foreach (var o in UnityHost.roots.Where(o => o.activeSelf))
					Show(o.transform, 0);
		}

		private void Show(Transform transform, int depth)
		{
			var go = transform.gameObject;
			string line = new string(' ', depth * 2) + go.name;
			var text = go.GetComponent<Text>();
			if (text != null && !string.IsNullOrEmpty(text.text))
				line += ": " + text.text;
			var slider = go.GetComponent<Slider>();
			if (slider != null)
				line += " = " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
			var image = go.GetComponent<Image>();
			if (image != null && image.sprite != null)
				line += " <" + image.sprite.name + ">";
			if (go.GetComponent<Button>() != null)
				line += " [button]";
			output.WriteLine(line);
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					Show(child, depth + 1);
		}
	}
}
