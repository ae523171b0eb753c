/*
 * Character setup resolved for run time: the authored CharacterSetupData plus loaded textures,
 * part objects, animation clips, animator parameter hashes and navigation area masks.
 * CreatePortrait builds a portrait as a separate, inactive object under a given parent.
 */
using UnityEngine;
using Data.Person;

namespace View.Actors.Setup
{
	public class RuntimeCharacterSetupData
	{
		public class RuntimeBodyPartData
		{
			public Texture2D[] partTextures { get; set; }
			public GameObject[][] partSets { get; set; }
		}

		public CharacterSetupData csd { get; set; }
		public RuntimeBodyPartData[] bodyParts { get; set; }
		public AnimationClip[][] animations { get; set; }
		public int animationCategoryParameterHash { get; set; }
		public int animationSelectorParameterHash { get; set; }
		public int animationForceSwitchParameterHash { get; set; }
		public int transferAreaMask { get; set; }
		public int normalWalkAreaMask { get; set; }

		/// <summary>
		/// The portrait is a hidden body of its own under parent; the material policy is not used.
		/// </summary>
		public CharacterPortrait CreatePortrait(Transform parent, PersonAppearance appearance, string materialPolicyName)
		{
			GameObject go = new GameObject("Portrait");
			go.transform.SetParent(parent, false);
			// The body is customized from this runtime data and the given appearance.
			go.AddComponent<Helpers.CharacterBodyController>().Customize(this, appearance);
			CharacterPortrait portrait = go.AddComponent<CharacterPortrait>();
			// Deactivated after the components are added, so their Awake has already run, but the
			// portrait stays hidden until someone activates it.
			go.SetActive(false);
			return portrait;
		}
	}
}
