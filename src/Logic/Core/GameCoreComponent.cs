using UnityEngine;

namespace Logic.Core
{
	/// <summary>
	/// Owns the game core for the scene's lifetime and ticks it every frame.
	/// </summary>
	[DisallowMultipleComponent]
	[AddComponentMenu("Kingdom/Logic/Core/Game Core")]
	public class GameCoreComponent : MonoBehaviour
	{
		public static GameCore current { get; private set; }

		public GameCore core { get; private set; }

		private void Awake()
		{
			core = new GameCore();
			current = core;
		}

		private void Update()
		{
			core.Tick();
		}

		private void OnDestroy()
		{
			core.Destroy();
			if (current == core)
				current = null;
		}
	}
}
