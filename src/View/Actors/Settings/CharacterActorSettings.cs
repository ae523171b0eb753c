/*
 * Plain settable values handed to ICharacterActor.Init. They cover animation, turning, portraits,
 * the selection ping and movement speeds; the class has no behaviour.
 */
using UnityEngine;

namespace View.Actors.Settings
{
	public class CharacterActorSettings
	{
		public int velocityAnimatorParameterHashId { get; set; }
		public float rotateToCameraSpeed { get; set; }
		public float interactionRotationSpeed { get; set; }
		public float moveStartRotationSpeed { get; set; }
		public string portraitMaterialPolicyName { get; set; }
		public Vector3 selectionPingScale { get; set; }
		public float selectionPingTime { get; set; }
		public float[] movementSpeeds { get; set; }
	}
}
