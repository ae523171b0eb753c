/*
 * Builds a character's visible body from setup data and drives its Animator through two integer
 * parameters, a category value and an animation index. Customize stores the setup and appearance
 * that every other member reads. Its first call creates one child object per variation for head,
 * torso and legs, and later calls only switch the active variation and reapply materials. The head
 * variation is picked by visible mood, and torso and legs by body type. Animation requests name a
 * category that is looked up in the setup's animationsSetup array, and its position there also
 * indexes the runtime clip table used for clip overrides.
 */
using System;
using System.Linq;
using UnityEngine;

using Data.Person;

using View.Actors.Setup;

namespace View.Actors.Helpers {
	public class CharacterBodyController : MonoBehaviour {

		/// <summary>
		/// Category names are compared by exact string with the name of each entry in the setup's
		/// animationsSetup array.
		/// </summary>
		public static readonly string animCategorySocial = "Social";
		public static readonly string animCategoryIdleComplete = "IdleComplete";
		public static readonly string animCategoryIdlePassive = "IdlePassive";
		public static readonly string animCategoryEquipment = "Equipment";
		public static readonly string animCategoryWalking = "Walking";

		public RuntimeCharacterSetupData runtimeCharacterSetupData {
			get;
			private set;
		}

		private PersonAppearance appearance;

		/// <summary>
		/// The outer index is a PartType value and the inner index a variation: mood for the head,
		/// body type for torso and legs. An inner array is null when the part had no part sets or
		/// the mesh index was out of range, and an element is null when its prefab was missing.
		/// </summary>
		private GameObject[][]	bodyParts; //idx0 - head, idx1 - torso, idx2 - legs	
		/// <summary>
		/// Scratch block shared by all parts: it is cleared and refilled before each part's texture
		/// is applied.
		/// </summary>
		private MaterialPropertyBlock commonMaterialPropertyBlock;

		private Animator animator;



		private void Awake() {
			commonMaterialPropertyBlock = new MaterialPropertyBlock();
			animator = GetComponent<Animator>();
		}


		/// <summary>
		/// Meshes are chosen only on the first call; later calls only switch the active variation
		/// and reapply materials, so a changed meshIdx is not picked up. A part whose list the
		/// first call left null stays without variations.
		/// </summary>
		public void Customize(RuntimeCharacterSetupData rcsd, PersonAppearance appearance) {

			runtimeCharacterSetupData = rcsd;
			this.appearance = appearance;

			// The outer array gets one slot per PartType value so any PartType cast to int indexes
			// it; slots other than head, torso and legs stay null.
			int arity = System.Enum.GetValues (typeof(PersonAppearance.BodyPart.PartType)).Length;

			if( bodyParts == null ) { //build parts from scratch

				bodyParts = new GameObject[arity][];

				// Head variations are named after the VisibleMood names, so names must be at least
				// as many as the head's part sets, or variationNames[i] throws.
				var visibleMoods = Enum.GetNames (typeof(PersonAppearance.VisibleMood));
				this.bodyParts [(int)PersonAppearance.BodyPart.PartType.Head] = SetupCharacterBodyPartVariationsList(PersonAppearance.BodyPart.PartType.Head,
					commonMaterialPropertyBlock, visibleMoods, (int)appearance.visibleMood);

				// Torso and legs share the BodyType names and the same active index.
				var bodyTypes = Enum.GetNames (typeof(PersonAppearance.BodyType));
				this.bodyParts [(int)PersonAppearance.BodyPart.PartType.Torso] = SetupCharacterBodyPartVariationsList( PersonAppearance.BodyPart.PartType.Torso,
					commonMaterialPropertyBlock, bodyTypes, (int)appearance.bodyType );
				this.bodyParts [(int)PersonAppearance.BodyPart.PartType.Legs] = SetupCharacterBodyPartVariationsList( PersonAppearance.BodyPart.PartType.Legs,
					commonMaterialPropertyBlock, bodyTypes, (int)appearance.bodyType );

			} else { //reuse existing parts

				//visible mood
				int l = (bodyParts [(int)PersonAppearance.BodyPart.PartType.Head] != null) ? bodyParts [(int)PersonAppearance.BodyPart.PartType.Head].Length : 0;
				// Null variations are skipped. Only the variation matching the current mood gets
				// its materials refreshed and stays active; if the mood index is past the array,
				// all head variations end up hidden.
				for (int i = 0; i < l; i++) {
					GameObject v = bodyParts [(int)PersonAppearance.BodyPart.PartType.Head] [i];
					if (v != null) {
						if (i == (int)appearance.visibleMood) {
							UpdateBodyPartVariation (v, PersonAppearance.BodyPart.PartType.Head);
						}
						v.SetActive (i == (int)appearance.visibleMood);
					}
				}

				//torso
				l = (bodyParts [(int)PersonAppearance.BodyPart.PartType.Torso] != null) ? bodyParts [(int)PersonAppearance.BodyPart.PartType.Torso].Length : 0;
				for (int i = 0; i < l; i++) {
					GameObject v = bodyParts [(int)PersonAppearance.BodyPart.PartType.Torso] [i];
					if (v != null) {
						if (i == (int)appearance.bodyType) {
							UpdateBodyPartVariation (v, PersonAppearance.BodyPart.PartType.Torso);
						}
						v.SetActive (i == (int)appearance.bodyType);
					}
				}

				//legs
				l = (bodyParts [(int)PersonAppearance.BodyPart.PartType.Legs] != null) ? bodyParts [(int)PersonAppearance.BodyPart.PartType.Legs].Length : 0;
				for (int i = 0; i < l; i++) {
					GameObject v = bodyParts [(int)PersonAppearance.BodyPart.PartType.Legs] [i];
					if (v != null) {
						if (i == (int)appearance.bodyType) {
							UpdateBodyPartVariation (v, PersonAppearance.BodyPart.PartType.Legs);
						}
						v.SetActive (i == (int)appearance.bodyType);
					}
				}
			}
				


			if (animator != null) { //rebind is required to setup after game object was hidden and deactivated
				animator.Rebind();
			}

		}

		/// <summary>
		/// Picks the variation by the same rule Customize uses and returns its renderer bounds. The
		/// variation index is not range checked, so it must lie inside the part's array. It returns
		/// an empty Bounds when the part or its renderer is missing.
		/// </summary>
		public Bounds GetBodyPartBounds(PersonAppearance.BodyPart.PartType bodyPart) {
			var variationIdx = (bodyPart != PersonAppearance.BodyPart.PartType.Head)? (int)appearance.bodyType : (int)appearance.visibleMood;

			var parts = bodyParts [(int)bodyPart];
			var part = (parts != null) ? parts[variationIdx] : null;

			if (part != null) {
				var rend = part.GetComponent<Renderer> ();
				if (rend != null) {
					var bounds = rend.bounds;
					// Example: a renderer center of (5,1,3) with the controller at (4,0,3) gives
					// (1,1,0); the size is unchanged and the axes stay world-aligned.
					bounds.center = bounds.center - transform.position; //bounds center is specified in world space + not corrected by mesh center offset
					return bounds;
				}
			}

			return new Bounds ();
		}

		/// <summary>
		/// Linear search where the first name match wins. The out index is the entry's position in
		/// animationsSetup, or -1 with a null result when the name is unknown.
		/// </summary>
		public CharacterSetupData.AnimationsSetupData GetAnimationSetupData(string category, out int runtimeCategoryIdx) {

			var csd = runtimeCharacterSetupData.csd;
			for (int i = 0; i < csd.animationsSetup.Length; i++) {
				if (csd.animationsSetup [i].name == category) {
					runtimeCategoryIdx = i;
					return csd.animationsSetup [i];
				}
			}

			runtimeCategoryIdx = -1;
			return null;
		}

		/// <summary>
		/// Returns the category's index in animationsSetup, or -1 when there is no Animator or the
		/// name is unknown. The speed is applied before the "already set" check, so it changes even
		/// when the animation does not.
		/// </summary>
		public int SetAnimation(string categoryName, int animationIdx, float speed) {

			if (animator == null) return -1;

			int runtimeCategoryIdx;
			var animationsSetup = GetAnimationSetupData (categoryName, out runtimeCategoryIdx);
			if (animationsSetup == null) return runtimeCategoryIdx;

			animator.speed = speed;

			var currentCategoryParameterValue = animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash);
			var currentAnimationIdx = animator.GetInteger (runtimeCharacterSetupData.animationSelectorParameterHash);
			if (currentCategoryParameterValue == animationsSetup.categoryParameterValue && currentAnimationIdx == animationIdx) {
				return runtimeCategoryIdx; //already set
			}

			// IgnoreCategory leaves the parameters untouched. OverrideAnimationClip does nothing
			// unless overrideClipName is non-empty.
			switch (animationsSetup.mode) {
			case CharacterSetupData.AnimationsSetupData.Mode.IgnoreCategory:
				break;
			case CharacterSetupData.AnimationsSetupData.Mode.OverrideAnimationClip:
				if (animationsSetup.overrideClipName.Length > 0) {
					var aoc = animator.runtimeAnimatorController as AnimatorOverrideController;
					if (aoc != null) {
						// Swaps the clip only when the controller is an override controller and
						// the clip lookup succeeds; either way the parameters below are still
						// written.
						var clip = SelectAnimationClip (runtimeCategoryIdx, animationIdx);
						if (clip != null) {
							aoc [animationsSetup.overrideClipName] = clip;
							animator.Rebind ();
						}
					}
					// When only the index changes inside the same category, the force-switch
					// trigger fires because the category parameter will not change. On a category
					// change, any pending trigger is cleared instead.
					if (currentCategoryParameterValue == animationsSetup.categoryParameterValue) {
						animator.SetTrigger (runtimeCharacterSetupData.animationForceSwitchParameterHash);
					} else {
						animator.ResetTrigger (runtimeCharacterSetupData.animationForceSwitchParameterHash);
					}
					animator.SetInteger (runtimeCharacterSetupData.animationCategoryParameterHash, animationsSetup.categoryParameterValue);
					animator.SetInteger (runtimeCharacterSetupData.animationSelectorParameterHash, animationIdx);
				}
				break;
			case CharacterSetupData.AnimationsSetupData.Mode.SetSelectorParameterIndex:
				animator.SetInteger (runtimeCharacterSetupData.animationCategoryParameterHash, animationsSetup.categoryParameterValue);
				animator.SetInteger (runtimeCharacterSetupData.animationSelectorParameterHash, animationIdx);
				break;
			}

			return runtimeCategoryIdx;
		}

		/// <summary>
		/// Checks only the category parameter, so any animation index in that category counts.
		/// </summary>
		public bool IsAnimation(string categoryName) {

			if (animator != null) {
				int runtimeCategoryIdx;
				var animationsSetup = GetAnimationSetupData (categoryName, out runtimeCategoryIdx);
				if (animationsSetup == null) return false;

				return animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash) == animationsSetup.categoryParameterValue;
			} else return (false);

		}


		public bool IsAnimation(string categoryName, int animationIdx) {

			if (animator != null) {
				int runtimeCategoryIdx;
				var animationsSetup = GetAnimationSetupData (categoryName, out runtimeCategoryIdx);
				if (animationsSetup == null) return false;

				return animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash) == animationsSetup.categoryParameterValue &&
					animator.GetInteger (runtimeCharacterSetupData.animationSelectorParameterHash) == animationIdx;
			} else return (false);
		}

		/// <summary>
		/// Looks the category up by position instead of name. An out-of-range index returns false,
		/// but csd is read before the Animator check, so Customize must already have run.
		/// </summary>
		public bool IsAnimation(int categoryIdx, int animationIdx) {
			var csd = runtimeCharacterSetupData.csd;
			if (animator != null) {
				if (categoryIdx >= 0 && categoryIdx < csd.animationsSetup.Length) {
					var animationsSetup = csd.animationsSetup [categoryIdx];
					return animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash) == animationsSetup.categoryParameterValue &&
						animator.GetInteger (runtimeCharacterSetupData.animationSelectorParameterHash) == animationIdx;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the raw category parameter value, not an index into animationsSetup; -1 means
		/// there is no Animator.
		/// </summary>
		public int GetAnimation() {
			if (animator != null) {
				return animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash);
			} else return(-1);
		}

		public int GetAnimation(out int animationIdx) {
			if (animator != null) {
				animationIdx = animator.GetInteger (runtimeCharacterSetupData.animationSelectorParameterHash);
				return animator.GetInteger (runtimeCharacterSetupData.animationCategoryParameterHash);
			} else {
				animationIdx = -1;
				return(-1);
			}
		}


		/// <summary>
		/// Tests whether any of the given names is a configured category, not whether the Animator
		/// is currently playing it.
		/// </summary>
		public bool IsOneOfAnimationCategories(params string[] categories) {

			var csd = runtimeCharacterSetupData.csd;
			for (int i = 0; i < csd.animationsSetup.Length; i++) {
				var animationsSetup = csd.animationsSetup [i];
				if(categories.Contains(animationsSetup.name)) return true;
			}

			return false;
		}

		/// <summary>
		/// Mirrors the material step of SetupCharacterBodyPartVariationsList for an existing
		/// variation. The base material is chosen by race, and the cloth texture by clothesIdx when
		/// it is in range and non-null. If the part has no textures or no base materials, the
		/// variation keeps its current material and block.
		/// </summary>
		private void UpdateBodyPartVariation(GameObject variation, PersonAppearance.BodyPart.PartType bodyPartType) {
			var rbpd = runtimeCharacterSetupData.bodyParts [(int)bodyPartType];
			var bpd = runtimeCharacterSetupData.csd.bodyParts [(int)bodyPartType];
			var bp = appearance.bodyParts [(int)bodyPartType];

			Material baseMaterial = null;
			if (rbpd.partTextures != null && rbpd.partTextures.Length > 0 && bpd.baseMaterials != null && bpd.baseMaterials.Length > 0) {

				commonMaterialPropertyBlock.Clear ();

				baseMaterial = bpd.baseMaterials [(int)appearance.race];
				// An out-of-range clothesIdx still leaves the block cleared, so the renderer gets
				// an empty block.
				if (rbpd.partTextures != null && bp.clothesIdx < rbpd.partTextures.Length) {
					Texture2D separateClothesTexture = rbpd.partTextures [bp.clothesIdx];
					if (separateClothesTexture != null) {
						commonMaterialPropertyBlock.SetTexture (bpd.clothMaterialParameterName, separateClothesTexture);
					}
				}
			}

			if (baseMaterial != null) {
				var smr = variation.GetComponent<SkinnedMeshRenderer> ();
				if (smr != null) {
					smr.sharedMaterial = baseMaterial;
					smr.SetPropertyBlock (commonMaterialPropertyBlock);
				}
			}

		}


		/// <summary>
		/// Creates one child object per part set, each using the appearance's meshIdx within that
		/// set. It returns null when there are no part sets.
		/// </summary>
		private GameObject[] SetupCharacterBodyPartVariationsList(PersonAppearance.BodyPart.PartType partType, MaterialPropertyBlock commonMaterialPropertyBlock, string[] variationNames, int activeVariationIdx) {

			var rbpd = runtimeCharacterSetupData.bodyParts [(int)partType];
			var bpd = runtimeCharacterSetupData.csd.bodyParts [(int)partType];
			var bp = appearance.bodyParts [(int)partType];

			var size = rbpd.partSets.Length;
			if (size > 0) {
				GameObject[] partVariations = new GameObject[size];

				for (int i = 0; i < size; i++) {
					// Checked per set because sets can differ in length; one bad set makes the
					// whole part null.
					if (bp.meshIdx < 0 || bp.meshIdx >= rbpd.partSets[i].Length) {
						Debug.LogError( string.Format( "Mesh idx {0} is out of range (size: {1}).", bp.meshIdx, rbpd.partSets[i].Length ) );
						return null;
					}

					var partSet = rbpd.partSets [i];
					var partPrefab = partSet [bp.meshIdx];
					if (partPrefab != null) {

						Material baseMaterial = null;
						if (rbpd.partTextures != null && rbpd.partTextures.Length > 0 && bpd.baseMaterials != null && bpd.baseMaterials.Length > 0) {

							commonMaterialPropertyBlock.Clear ();

							baseMaterial = bpd.baseMaterials [(int)appearance.race];
							if (rbpd.partTextures != null && bp.clothesIdx < rbpd.partTextures.Length) {
								var separateClothesTexture = rbpd.partTextures [bp.clothesIdx];
								if (separateClothesTexture != null) {
									commonMaterialPropertyBlock.SetTexture (bpd.clothMaterialParameterName, separateClothesTexture);
								}
							}
						}

						// Example: a head in the first mood variation is named "Head" plus the
						// first VisibleMood name, and only the entry at activeVariationIdx starts
						// active.
						var variation = SetupCharacterBodyPart (partPrefab, baseMaterial, commonMaterialPropertyBlock,
							                partType.ToString() + variationNames [i], i == activeVariationIdx);

						partVariations [i] = variation;
					}
				}

				return partVariations;
			} else return null;
		}

		/// <summary>
		/// Copies only the SkinnedMeshRenderer's mesh, material and local bounds into a new empty
		/// object, with offscreen updating turned on. A prefab without that renderer yields null,
		/// and the temporary object is destroyed.
		/// </summary>
		private GameObject SetupCharacterBodyPart(GameObject partPrefab, Material material, MaterialPropertyBlock customMaterialPropertyBlock, string partName, bool active) {

			if (partPrefab != null) {
				var go = new GameObject ();
				if (go != null) {
					go.name = partPrefab.name;
					go.transform.localPosition = Vector3.zero;

					var originalRenderer = partPrefab.GetComponent<SkinnedMeshRenderer> ();
					if (originalRenderer != null) {

						var sharedMesh = originalRenderer.sharedMesh;

						//copy only this component
						var newRenderer = go.AddComponent<SkinnedMeshRenderer>();
						newRenderer.updateWhenOffscreen = true;

						newRenderer.sharedMesh = sharedMesh;
						// Falls back to the prefab's own material when no base material was
						// chosen.
						newRenderer.sharedMaterial = (material != null) ? material : originalRenderer.sharedMaterial;


						newRenderer.localBounds = originalRenderer.localBounds;

						if( customMaterialPropertyBlock != null ) newRenderer.SetPropertyBlock (customMaterialPropertyBlock);

						// Passing false keeps the zero local position, so the part sits at the
						// controller's origin.
						go.transform.SetParent (transform, false);
						go.SetActive (active);

						return go;
					} else {
						Destroy (go);
					}
				}
			}

			return null;
		}


		/// <summary>
		/// Returns null for an out-of-range category or animation index, a missing clip list or a
		/// null clip. The category index is assumed to be non-negative, which holds for the found
		/// index SetAnimation passes in.
		/// </summary>
		private AnimationClip SelectAnimationClip(int runtimeCategoryIdx, int animationIdx) {
			if (runtimeCategoryIdx < runtimeCharacterSetupData.animations.Length) {
				var animClipsForCategory = runtimeCharacterSetupData.animations [runtimeCategoryIdx];
				if (animClipsForCategory != null) {
					if (animationIdx >= 0 && animationIdx < animClipsForCategory.Length && animClipsForCategory [animationIdx] != null ) {
						return animClipsForCategory [animationIdx];
					}
				}
			}
			return null;
		}
			
	}
}
