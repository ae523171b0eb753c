/*
 * Authored setup for characters, held as plain settable properties. It has timing values for the
 * exercise approach and quick interpolation, rules for each animation and materials for each body
 * part. RuntimeCharacterSetupData carries it as csd.
 */
using UnityEngine;

namespace View.Actors.Setup
{
	public class CharacterSetupData
	{
		public class AnimationsSetupData
		{
			public enum Mode
			{
				IgnoreCategory,
				OverrideAnimationClip,
				SetSelectorParameterIndex
			}

			public string name { get; set; }
			public int categoryParameterValue { get; set; }
			public Mode mode { get; set; }
			public string overrideClipName { get; set; }
		}

		public class BodyPartSetupData
		{
			public Material[] baseMaterials { get; set; }
			public string clothMaterialParameterName { get; set; }
		}

		public float exerciseApproachTransitionTime { get; set; }
		public float quickInterpolationDistance { get; set; }
		public float quickInterpolationTime { get; set; }
		public AnimationsSetupData[] animationsSetup { get; set; }
		public BodyPartSetupData[] bodyParts { get; set; }
	}
}
