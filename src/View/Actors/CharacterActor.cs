/*
 * Drives one visible character inside a room, turning the commands it receives through
 * ICharacterActor into NavMesh navigation, animator changes and equipment use. Any command that
 * takes time becomes a coroutine in jobsQueue. QueueJob starts the first one, and JobWrapper
 * starts the next when the current one ends, so the jobs run strictly one after another. Movement
 * outcomes come back through the single pending onMovementComplete callback, which
 * ReportMovementCompleteResult swaps out and invokes; navigation events and the
 * dynamic-destination tracking in Update report through it too. The runningExercise flag is set at
 * the end of StartEquipmentExerciseJob and cleared by EndEquipmentExerciseJob; while it is set,
 * movement, look-at and emote jobs skip their work. Init must run before anything else, because it
 * creates the job list and fetches the components that every other method uses.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.AI;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace View.Actors
{
	public abstract class CharacterActor : Actor<int>, ICharacterActor
	{
		/// <summary>
		/// Holds one queued coroutine. JobWrapper advances the job by hand instead of handing it to
		/// StartCoroutine.
		/// </summary>
		protected struct JobInfo
		{
			public IEnumerator job;

			public JobInfo(IEnumerator job)
			{
				this.job = job;
			}
		}

		/// <summary>
		/// Raised by NotifyPositionUpdate with the actor id, the rounded room coordinates and the
		/// local yaw in degrees; when nothing is subscribed, no coordinates are computed.
		/// </summary>
		public event CharacterActorPositionUpdated onCharacterActorPositionUpdated;

		public Data.Person.Info.IPersonInfo personInfo { get; private set; }

		public int navigationAreaMask
		{
			get {
				// With no agent this returns -1, which has every bit set, so NavMesh queries that
				// use it accept every area.
				return navMeshAgent != null ? navMeshAgent.areaMask : -1;
			}
		}

		public float navigationAgentRadius
		{
			get {
				// Without an agent the radius is 0, so GetNearestWorldPoint then spaces only by
				// the other agent's radius.
				return navMeshAgent != null ? navMeshAgent.radius : 0.0f;
			}
		}

		protected ICharacterActorSharedDataProvider sharedDataProvider
		{
			get {
				// Re-types the base provider. If the base holds a provider that does not implement
				// ICharacterActorSharedDataProvider, the cast throws InvalidCastException.
				return (ICharacterActorSharedDataProvider)base.sharedDataProvider;
			}
		}


		[SerializeField]
		protected CharacterCursorType cursorType;
		[SerializeField]
		protected float dynamicPositionUpdateRate = 0.333f;

		private static readonly int initialJobsCount = 8;

		protected Setup.RuntimeCharacterSetupData runtimeCharacterSetupData;
		protected Helpers.CharacterBodyController bodyController;
		protected Animator animator;
		protected NavMeshAgent navMeshAgent;
		protected NavMeshObstacle navMeshObstacle;
		/// <summary>
		/// The head entry is the job that is running now; JobWrapper removes it only after it
		/// finishes, and QueueJob relies on that to tell whether a wrapper is already active.
		/// </summary>
		protected List<JobInfo> jobsQueue;

		protected NavigationHelpers.NavigationController navigationController;

		protected Settings.CharacterActorSettings actorSettings;

		protected GameObject assignedCursor;
		protected CharacterPortrait portrait;

		protected AnimatorHelpers.AnimationCompleteRouter animationCompleteRouter;
		/// <summary>
		/// The callback for the movement in progress. StartMovementJob attaches it with +=, and
		/// ReportMovementCompleteResult fires it once and clears it.
		/// </summary>
		protected Action<int, Data.Person.MovementResult> onMovementComplete = null;

		protected int originalLayer = 0;

		protected Data.Room.CharacterDestination movementDestination;
		protected Vector3 movementWorldPosition;

		protected bool blendAnimations = false;
		protected bool runningExercise = false;

		protected float dynamicPositionUpdateTimeLeft;

		protected void Awake()
		{
			base.Awake();

			// Captured before any UpdateVisibility call switches layers, so it is the layer that
			// UpdateVisibility restores.
			originalLayer = gameObject.layer;
		}

		protected void Start()
		{
		}

		protected void Update()
		{
			// Runs only while navigation is active. It covers two things: re-targeting a moving
			// destination, and feeding the speed to a blended walk animation.
			if (navigationController != null && navigationController.enabled) {
				if (movementDestination.isDynamic) {
					dynamicPositionUpdateTimeLeft -= Time.deltaTime;
					if (dynamicPositionUpdateTimeLeft <= 0.0f) {
						// The countdown restarts in full rather than carrying the overshoot. For
						// example, with rate 0.333 and frames of about 0.016 s, a check happens
						// roughly every 21 frames.
						dynamicPositionUpdateTimeLeft = dynamicPositionUpdateRate;

						Vector3 newWorldPosition;
						// The new target is adopted only when it has moved at least half the agent
						// radius; with radius 0.4, shifts under 0.2 are ignored.
						if (sharedDataProvider.GetWorldPositionForDestination(this, movementDestination, out newWorldPosition)) {
							// Update only if actual position changes.
							if (Vector3.Distance(newWorldPosition, movementWorldPosition) >= navMeshAgent.radius * 0.5f) {
								newWorldPosition = CorrectMovementDestination(newWorldPosition);
								// movementWorldPosition changes only when the controller accepts
								// the new destination, so the next distance check compares against
								// the last accepted target.
								if (navigationController.ChangeDestination(newWorldPosition))
									movementWorldPosition = newWorldPosition;
							}
						}
						else {
							Debug.LogWarningFormat("Failed to calculate new destination for actor {0} ('{1}'), destination: {2}. Movement failed.",
									personInfo.id, gameObject.name, movementDestination);
							// When a dynamic target can no longer be resolved, the character stops
							// and the pending callback receives Failed.
							PerformStopMovement();
							ReportMovementCompleteResult(Data.Person.MovementResult.Failed);
						}
					}
				}

				if (animator != null && blendAnimations && navigationController.enabled) {
					animator.SetFloat(actorSettings.velocityAnimatorParameterHashId, navigationController.velocity.magnitude);
				}
			}
		}

		/// <summary>
		/// Places the transform before calling base Init, then stores the data and components that
		/// the rest of the class depends on; the state-dependent setup at the end needs those
		/// components.
		/// </summary>
		void ICharacterActor.Init(
				ICharacterActorSharedDataProvider sharedDataProvider,
				int id, Data.Person.Info.IPersonInfo personInfo, Rooms.RoomConductor roomConductor,
				DisplayMode displayMode, Setup.RuntimeCharacterSetupData runtimeCharacterSetupData,
				Settings.CharacterActorSettings actorSettings,
				Vector3 worldPosition, Quaternion rotation)
		{
			transform.position = worldPosition;
			transform.rotation = rotation;

			Init(sharedDataProvider, id, roomConductor, displayMode, noOverheadUI: true);

			this.personInfo = personInfo;
			this.runtimeCharacterSetupData = runtimeCharacterSetupData;
			this.actorSettings = actorSettings;

			assignedCursor = null;

			// The job list exists only from this point on, so calling QueueJob before Init throws
			// a NullReferenceException.
			jobsQueue = new List<JobInfo>(initialJobsCount);

			animator = GetComponent<Animator>();
			navMeshAgent = GetComponent<NavMeshAgent>();
			navMeshObstacle = GetComponent<NavMeshObstacle>();

			navigationController = GetComponent<NavigationHelpers.NavigationController>();

			animationCompleteRouter = GetComponent<AnimatorHelpers.AnimationCompleteRouter>();

			bodyController = GetComponent<Helpers.CharacterBodyController>();
			if (bodyController == null) {
				// Added when it is missing, so CustomizeCharacter and SetAnimation always have a
				// body controller.
				bodyController = gameObject.AddComponent<Helpers.CharacterBodyController>();
			}

			if (navigationController != null) {
				navigationController.onNavigationUpdate += OnNavigationUpdate;
				navigationController.onNavigationComplete += OnNavigationComplete;
				// This is assigned with = rather than +=, so it replaces any delegate already set
				// on the controller.
				navigationController.onGetStoppedAvoidanceDelta = OnGetStoppedAvoidanceDelta;
			}

			CustomizeCharacter();

			if (animator != null) {
				if (animator.runtimeAnimatorController != null) {
					// Gives this character its own copy of the controller asset instead of sharing
					// the asset with other instances.
					animator.runtimeAnimatorController = Instantiate(animator.runtimeAnimatorController);
				}
			}

			// For training persons the agent keeps whatever enabled state the component already
			// had.
			if (!personInfo.isTraining) {
				navMeshAgent.enabled = true;
			}

			navMeshAgent.areaMask = SelectNavMeshAgentAreaMask(personInfo.state);
			// In NavMesh a lower avoidancePriority means a more important agent, so a delta of 10
			// turns a priority of 50 into 40.
			navMeshAgent.avoidancePriority = navMeshAgent.avoidancePriority - personInfo.stoppedAvoidanceDelta;

			// Characters that start idle or queued get their idle animation immediately; every
			// other state keeps the animator's initial state.
			if (personInfo.state == Data.Person.PersonState.Idle || personInfo.state == Data.Person.PersonState.InQueue) {
				SetIdle();
			}

			UpdateVisibility();
		}

		/// <summary>
		/// Resolves the destination to a world point, adjusts it with CorrectMovementDestination,
		/// stores it for Update's dynamic tracking, and queues StartMovementJob behind any jobs
		/// already waiting.
		/// </summary>
		void ICharacterActor.Move(
				Data.Room.CharacterDestination destination, Data.Person.IMovementSettingsInfo movementSettingsInfo,
				Action<int, Data.Person.MovementResult> onMovementComplete)
		{
			Vector3 newWorldPosition;
			if (navMeshAgent != null && navigationController != null && sharedDataProvider.GetWorldPositionForDestination(this, destination, out newWorldPosition)) {
				newWorldPosition = CorrectMovementDestination(newWorldPosition);

				movementDestination = destination;
				movementWorldPosition = newWorldPosition;
				dynamicPositionUpdateTimeLeft = dynamicPositionUpdateRate;

				NavigationHelpers.NavigationController.LinkTraverseMode linkTraverseMode;
				// Entering, leaving and queued characters cross off-mesh links automatically;
				// everyone else uses manual traversal.
				switch (personInfo.state) {
				case Data.Person.PersonState.Entering:
				case Data.Person.PersonState.Leaving:
				case Data.Person.PersonState.InQueue:
					linkTraverseMode = NavigationHelpers.NavigationController.LinkTraverseMode.AutoTraverse;
					break;
				default:
					linkTraverseMode = NavigationHelpers.NavigationController.LinkTraverseMode.ManualTraverse;
					break;
				}

				int areaMask = SelectNavMeshAgentAreaMask(personInfo.state);

				// The new callback goes to the job rather than the field; it becomes the pending
				// callback only after navigation has actually started.
				QueueJob(StartMovementJob(newWorldPosition, movementSettingsInfo, linkTraverseMode, areaMask, onMovementComplete));
			}
			else {
				Debug.LogErrorFormat("Failed to get world position for destination '{0}', actor: {1} ('{2}').", destination, id, personInfo.name);

				// On failure the previously pending callback and the new one both receive Failed.
				ReportMovementCompleteResult(Data.Person.MovementResult.Failed, onMovementComplete);
			}
		}

		void ICharacterActor.StopMovement()
		{
			// During an exercise the request is ignored, and no callback receives Stopped.
			if (runningExercise) {
				return;
			}
			else {
				PerformStopMovement();

				ReportMovementCompleteResult(Data.Person.MovementResult.Stopped);
			}
		}

		void ICharacterActor.ChangeMovementMode(Data.Person.MovementMode mode)
		{
			// Has an effect only while navigating. The walk clip is swapped only when the walking
			// category is playing; the speed is always updated.
			if (navMeshAgent != null && navigationController != null && navigationController.enabled) {
				if (animator != null && IsAnimation(Helpers.CharacterBodyController.animCategoryWalking)) {
					int walkingAnimation = (int)GetWalkingAnimation(mode, blendAnimations);
					SetAnimation(Helpers.CharacterBodyController.animCategoryWalking, walkingAnimation, 1.0f);
				}

				float speed = GetMovementSpeed(mode);

				navigationController.SetSpeed(speed);
			}
		}

		/// <summary>
		/// Hides the cursor and removes the portrait, clears personInfo and unsubscribes the
		/// navigation handlers before the base teardown runs.
		/// </summary>
		public override void Destroy()
		{
			HideSelectionCursor();
			if (portrait != null) {
				Destroy(portrait);
				portrait = null;
			}
			personInfo = null;
			if (navigationController != null) {
				navigationController.onNavigationUpdate -= OnNavigationUpdate;
				navigationController.onNavigationComplete -= OnNavigationComplete;
			}
			base.Destroy();
		}

		public override void SetSelection(bool selected)
		{
			if (selected) {
				// The cursor, the ping scale and the turn toward the camera happen only in Idle,
				// ExerciseComplete or Refused; the select sound plays on every selection.
				if (personInfo.state == Data.Person.PersonState.Idle ||
						personInfo.state == Data.Person.PersonState.ExerciseComplete ||
						personInfo.state == Data.Person.PersonState.Refused) {
					ShowSelectionCursor();
					SelectionPingScale();
					if (personInfo.isPlayerControllable)
						RotateTowardsCamera();
				}
				Sound.instance.VisitorSelect(1f);
			}
			else {
				HideSelectionCursor();
			}

			// The overhead icon is brought to the front while the character is selected and sent
			// back when it is deselected.
			if (currentOverheadUIIcon != null)
				currentOverheadUIIcon.frontIcon = selected;
		}

		public override void SetDisplayMode(DisplayMode displayMode)
		{
			base.SetDisplayMode(displayMode);

			UpdateVisibility();
		}

		public void QueuePlayEmoteAnimation(Data.Person.AnimationSocial animationId, int loopCount,
				bool rotateTowardsCamera, Action onComplete)
		{
			// The turn is queued first, so the emote starts only after the rotation job has
			// finished.
			if (rotateTowardsCamera) {
				DoLookAt(Camera.main.transform.position, actorSettings.rotateToCameraSpeed);
			}

			QueueJob(PlayEmoteAnimationJob(animationId, loopCount, onComplete));
		}

		public void QueueLookAt(Vector3 worldLookAtPosition, Action onComplete)
		{
			// The turn is queued only when a timed rotation is needed; otherwise onComplete runs
			// immediately.
			DoLookAt(worldLookAtPosition, actorSettings.interactionRotationSpeed, onComplete);
		}

		void ICharacterActor.QueueEquipmentExercise(
				int equipmentId, Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider, int exerciseTier,
				int exerciseAnimation, Data.Person.ExerciseInitiator initiator, TimeSpan duration,
				Logic.Persons.ExerciseFlags flags, float speed)
		{
			QueueJob(StartEquipmentExerciseJob(equipmentInteractionProvider, equipmentId, exerciseTier,
					exerciseAnimation, initiator, duration, flags, speed));
		}

		void ICharacterActor.QueueSwitchEquipmentExercise(
				Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider, int exerciseTier,
				int exerciseAnimation, float speed)
		{
			QueueJob(SwitchEquipmentExerciseJob(equipmentInteractionProvider, exerciseTier, exerciseAnimation, speed));
		}

		void ICharacterActor.QueueEquipmentExerciseEnd(int equipmentId, Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider, Logic.Persons.ExerciseFlags flags)
		{
			QueueJob(EndEquipmentExerciseJob(equipmentInteractionProvider, equipmentId, flags));
		}

		public virtual CharacterPortrait GetPortrait()
		{
			// Created on first request and reused after that; CustomizeCharacter keeps its
			// appearance in sync.
			if (portrait == null) {
				portrait = runtimeCharacterSetupData.CreatePortrait(this.transform, personInfo.appearance, actorSettings.portraitMaterialPolicyName);
			}
			return portrait;
		}

		/// <summary>
		/// Returns a point on the line toward position, spaced by both radii times the multiplier.
		/// With self at the origin, position (4,0,0), radii 0.5 and 0.5 and multiplier 2, the
		/// distance is 2 and the result is (2,0,0). A multiplier of 0, or a position equal to our
		/// own (zero normalized delta), returns our own position.
		/// </summary>
		public Vector3 GetNearestWorldPoint(Vector3 position, float otherAgentRadius, float distanceMultiplier)
		{
			Vector3 result = this.transform.position;
			if (distanceMultiplier != 0.0f) {
				Vector3 delta = position - this.transform.position;
				float distance = otherAgentRadius * distanceMultiplier + navigationAgentRadius * distanceMultiplier;
				result = this.transform.position + delta.normalized * distance;
			}
			return result;
		}

		void ICharacterActor.UpdateCharacterType(Data.Person.Info.IPersonInfo personInfo)
		{
			this.personInfo = personInfo;
			CustomizeCharacter();
		}

		void ICharacterActor.UpdateAppearance()
		{
			CustomizeCharacter();
		}

		void ICharacterActor.TransferToRoom(Rooms.RoomConductor roomConductor)
		{
			// Reparenting keeps the world pose, and a position update is sent only when the room
			// actually changes.
			if (this.roomConductor != roomConductor) {
				this.roomConductor = roomConductor;

				transform.SetParent(roomConductor.roomObject.transform, worldPositionStays: true);

				NotifyPositionUpdate();
			}
		}

		#region Core methods

		/// <summary>
		/// Blending always maps to Auto; otherwise each known mode maps to its clip, and any other
		/// mode falls back to Auto.
		/// </summary>
		private static Data.Person.AnimationWalking GetWalkingAnimation(Data.Person.MovementMode mode,
				bool blendAnimations)
		{
			if (blendAnimations) {
				return Data.Person.AnimationWalking.Auto;
			}
			else {
				switch (mode) {
				case Data.Person.MovementMode.Walking: return Data.Person.AnimationWalking.Walking;
				case Data.Person.MovementMode.WalkingFast: return Data.Person.AnimationWalking.WalkingFast;
				case Data.Person.MovementMode.Running: return Data.Person.AnimationWalking.Running;
				}
				return Data.Person.AnimationWalking.Auto;
			}
		}

		/// <summary>
		/// The portrait, if one exists, is customized with the same data so it matches the
		/// character.
		/// </summary>
		private void CustomizeCharacter()
		{
			bodyController.Customize(runtimeCharacterSetupData, personInfo.appearance);
			if (portrait != null) {
				portrait.bodyController.Customize(runtimeCharacterSetupData, personInfo.appearance);
			}
		}

		private void UpdateVisibility()
		{
			// The normal layer is used when the person is queued, free or leaving, or when the
			// display mode is Normal; otherwise the "Hidden" layer is used. A null personInfo
			// depends on the display mode alone.
			int layer = ((personInfo != null && (personInfo.state == Data.Person.PersonState.InQueue || personInfo.state == Data.Person.PersonState.Free || personInfo.state == Data.Person.PersonState.Leaving)) || displayMode == DisplayMode.Normal) ? originalLayer : LayerMask.NameToLayer("Hidden");

			// Set layer on the object itself.
			gameObject.layer = layer;

			// Make sure to set layer on all its children. Do not set it on the portrait though.
			foreach (Transform child in transform) {
				// The portrait keeps its own layers so that hiding the character does not hide it.
				if (portrait == null || !ReferenceEquals(child, portrait.transform)) {
					child.SetLayerRecursive(layer);
				}
			}
		}

		private int SetAnimation(string categoryName, int animationIdx, float speed)
		{
			// This only logs a warning; the animation is set anyway. Walking animations are exempt
			// because they are set while a path is active.
			if (navMeshAgent != null && navMeshAgent.enabled && navMeshAgent.hasPath && categoryName != Helpers.CharacterBodyController.animCategoryWalking) {
				Debug.LogWarningFormat("NavMeshAgent is active when you're trying to set animation! Actor: {0} ({1}), GO: '{2}', Category: '{3}', AnimationIdx: {4}.",
						id, personInfo.name, gameObject.name, categoryName, animationIdx);
			}

			return bodyController.SetAnimation(categoryName, animationIdx, speed);
		}

		private bool IsAnimation(string categoryName)
		{
			return bodyController.IsAnimation(categoryName);
		}

		private bool IsAnimation(string categoryName, int animationIdx)
		{
			return bodyController.IsAnimation(categoryName, animationIdx);
		}

		private bool IsAnimation(int categoryIdx, int animationIdx)
		{
			return bodyController.IsAnimation(categoryIdx, animationIdx);
		}

		private int GetAnimation()
		{
			return bodyController.GetAnimation();
		}

		private int GetAnimation(out int animationIdx)
		{
			return bodyController.GetAnimation(out animationIdx);
		}

		private bool IsOneOfAnimationCategories(params string[] categories)
		{
			return bodyController.IsOneOfAnimationCategories(categories);
		}

		private void SetIdle()
		{
			bool extendedIdle = personInfo.useExtendedIdleAnimation;
			// Picks the passive or the complete idle category according to the person's setting.
			SetAnimation(
					!extendedIdle ? Helpers.CharacterBodyController.animCategoryIdlePassive : Helpers.CharacterBodyController.animCategoryIdleComplete,
					-1, 1.0f);
		}
			
		/// <summary>
		/// The stored callback is cleared before any callback runs, so it fires at most once even
		/// if a callback leads back here. The optional new callback receives the same result
		/// afterwards.
		/// </summary>
		private void ReportMovementCompleteResult(Data.Person.MovementResult result, Action<int, Data.Person.MovementResult> newOnMovementComplete = null)
		{
			Action<int, Data.Person.MovementResult> ourOnMovementComplete = onMovementComplete;
			onMovementComplete = null;

			if(ourOnMovementComplete != null)
				ourOnMovementComplete(id, result);

			if(newOnMovementComplete != null)
				newOnMovementComplete(id, result);
		}

		private void QueueJob(IEnumerator jobCoroutine)
		{
			jobsQueue.Add(new JobInfo(jobCoroutine));

			// A wrapper is started only when the list was empty; otherwise the running wrapper
			// will reach this job when its turn comes.
			if (jobsQueue.Count == 1) {
				StartCoroutine(JobWrapper(jobsQueue[0]));
			}
		}

		/// <summary>
		/// Waits one frame, then drives the job to completion by yielding each of its values to
		/// Unity. After that it drops the head entry and starts the next job, if there is one.
		/// </summary>
		private IEnumerator JobWrapper(JobInfo jobInfo)
		{
			yield return null;

			while (jobInfo.job.MoveNext()) {
				yield return jobInfo.job.Current;
			}

			if (jobsQueue.Count > 0) {
				jobsQueue.RemoveAt(0);
				if (jobsQueue.Count > 0) {
					StartCoroutine(JobWrapper(jobsQueue[0]));
				}
			}
		}

		private IEnumerator LookAtJob(float time, Vector3 eulerAngles, Action onComplete)
		{
			// The rotation runs only when not exercising, and either not navigating or in an idle
			// or social animation; onComplete runs in every case.
			if (!runningExercise) {
				if (navigationController == null ||
						!navigationController.enabled ||
						IsOneOfAnimationCategories(
								Helpers.CharacterBodyController.animCategoryIdlePassive,
								Helpers.CharacterBodyController.animCategoryIdleComplete,
								Helpers.CharacterBodyController.animCategorySocial)) {
					// The rotation is a LeanTween tween; the job waits until that tween id is no
					// longer active.
					int tweenId = LeanTween.rotate(this.gameObject, eulerAngles, time).id;

					yield return new WaitUntil(
							delegate
							{
								bool result;
								try {
									result = !LeanTween.isTweening(tweenId);
								}
								catch (Exception) {
									// An exception from the query counts as finished, so the wait
									// cannot hang.
									result = true;
								}
								return result;
							});
				}
			}

			if (onComplete != null)
				onComplete();
		}

		/// <summary>
		/// Moves the character onto the equipment and starts the exercise animation. With
		/// EndsInOffline set it skips all placement and only marks the exercise as running.
		/// </summary>
		private IEnumerator StartEquipmentExerciseJob(Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider,
				int equipmentId, int exerciseTier, int exerciseAnimation, Data.Person.ExerciseInitiator initiator,
				TimeSpan duration, Logic.Persons.ExerciseFlags flags, float speed)
		{
			if (!runningExercise) {
				if ((flags & Logic.Persons.ExerciseFlags.EndsInOffline) == 0) {
					if (navMeshAgent != null) {
						// The agent is switched off before the character is moved directly.
						// EndEquipmentExerciseJob switches it back on, as does a missing equipment.
						navMeshAgent.enabled = false;
					}
					IEquipmentActor equipmentActor = equipmentInteractionProvider.GetEquipmentActor(equipmentId);
					if (equipmentActor == null) {
						// If the equipment is missing, the agent is re-enabled and the exercise
						// never starts, so runningExercise stays false.
						if (navMeshAgent != null) navMeshAgent.enabled = true;
						yield break;
					}

					NavigationPoint? currentApproachingPos = equipmentActor.GetLastClosestApproachingPoint();
					// A remembered approach point is preferred; otherwise the closest one is
					// computed for this position, area mask and tier.
					NavigationPoint approachingPoint = !currentApproachingPos.HasValue ?
							equipmentActor.GetClosestApproachingPoint(this.transform.position, navigationAreaMask, exerciseTier) :
							currentApproachingPos.Value;
					// The reference is dropped across the yield and fetched again afterward,
					// because the equipment can disappear while the interpolation runs.
					equipmentActor = null;
					// Interpolate from current position to the start of exercise.
					if (runtimeCharacterSetupData.csd.exerciseApproachTransitionTime > 0.0f) {
						yield return approachingPoint.InterpolateTo(gameObject,
								runtimeCharacterSetupData.csd.exerciseApproachTransitionTime,
								runtimeCharacterSetupData.csd.exerciseApproachTransitionTime);
					}
					else {
						// Pop character to the approaching point.
						transform.position = approachingPoint.position;
						transform.rotation = approachingPoint.rotation;
					}

					equipmentActor = equipmentInteractionProvider.GetEquipmentActor(equipmentId);
					if (equipmentActor == null) {
						if (navMeshAgent != null) navMeshAgent.enabled = true;
						yield break;
					}

					NavigationPoint useStartPoint = equipmentActor.StartUsingEquipment(this.transform,
							exerciseTier);
					if (shadowRenderer != null) {
						// The shadow is hidden while on the equipment; EndEquipmentExerciseJob
						// shows it again.
						shadowRenderer.gameObject.SetActive(false);
					}
					SetAnimation(Helpers.CharacterBodyController.animCategoryEquipment, exerciseAnimation, speed);
					// Events are sent to the equipment until the exercise ends.
					eventRedirectionTarget = equipmentActor.gameObject;
					// Interpolate from where the character was to where equipment expects it to be
					equipmentActor = null;
					yield return useStartPoint.InterpolateTo(gameObject, null, null);

					if (navMeshObstacle != null) {
						// The obstacle lets other agents path around the exercising character
						// while its own agent is off.
						navMeshObstacle.enabled = true;
					}
				}
				runningExercise = true;
			}
		}

		/// <summary>
		/// Uses personInfo.workoutEquipmentId rather than a passed id, and does nothing unless an
		/// exercise is running.
		/// </summary>
		private IEnumerator SwitchEquipmentExerciseJob (Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider, int exerciseTier,
				int exerciseAnimation, float speed)
		{
			if (runningExercise) {
				IEquipmentActor equipmentActor = equipmentInteractionProvider.GetEquipmentActor(personInfo.workoutEquipmentId);
				if (equipmentActor != null) {
					NavigationPoint useStartPoint = equipmentActor.StartUsingEquipment(this.transform,
							exerciseTier);
					SetAnimation(Helpers.CharacterBodyController.animCategoryEquipment, exerciseAnimation, speed);
					equipmentActor = null;
					// Interpolate from current position to the start of exercise.
					yield return useStartPoint.InterpolateTo(this.gameObject);
				}
			}
		}

		private IEnumerator EndEquipmentExerciseJob(Presentation.Providers.IEquipmentInteractionProvider equipmentInteractionProvider, int equipmentId, Logic.Persons.ExerciseFlags flags)
		{
			// Fetched before the check; a null result makes the leaving point the current pose.
			var equipmentActor = equipmentInteractionProvider.GetEquipmentActor(equipmentId);

			// With the equipment gone, the character leaves from where it is.
			if (runningExercise) {
				// Revert changes to shadow and nav mesh obstacle.
				if (shadowRenderer != null) {
					shadowRenderer.gameObject.SetActive(true);
				}
				if (navMeshObstacle != null) {
					navMeshObstacle.enabled = false;
				}
				eventRedirectionTarget = null;

				// Interpolate to imagined end point
				NavigationPoint leavingPoint = (equipmentActor != null) ? equipmentActor.GetLeavingPoint(this.transform.position, navigationAreaMask) : new NavigationPoint(transform.position, transform.rotation);

				// When rejoining navigation, the character goes idle and the equipment is released
				// before it walks to the leaving point.
				if ((flags & Logic.Persons.ExerciseFlags.EndsInOffline) == 0) {
					// Exercise doesn't end in offline -> we're joining into the physical simulation.
					SetIdle();

					if (equipmentActor != null) equipmentActor.StopUsingEquipment();

					yield return leavingPoint.InterpolateTo(this.gameObject);

					// Wait until we've finished the transition to the new state.
					if (animator.IsInTransition(0)) {
						// Waits out the animator transition so the next job starts from a settled
						// idle state.
						yield return new WaitUntil(
								delegate
								{
									return !animator.IsInTransition(0);
								});
					}
				}
				else {
					// Pop into the final position...
					this.transform.position = leavingPoint.position;
					this.transform.rotation = leavingPoint.rotation;

					// Exercise ends in offline -> we're leaving the physical simulation (Idle simulation
					// would most likely break the character work space).
					// Clear exercise animation, but only if it is playing.
					if (IsAnimation(Helpers.CharacterBodyController.animCategoryEquipment)) {
						SetIdle();
						yield return new WaitUntil(
								delegate
								{
									return !animator.IsInTransition(0);
								});
					}
				}

				// Start working within navigation again
				if (navMeshAgent != null) {
					navMeshAgent.enabled = true;
				}

				// Cleared last, so jobs queued behind this one see the exercise as finished only
				// after the character is back on the NavMesh.
				runningExercise = false;
			}
		}

		/// <summary>
		/// Navigates when the target is beyond the stopping distance. Otherwise it makes a short
		/// direct hop and reports Complete. All of this is skipped during an exercise.
		/// </summary>
		private IEnumerator StartMovementJob(Vector3 targetWorldPos, Data.Person.IMovementSettingsInfo movementSettingsInfo,
				NavigationHelpers.NavigationController.LinkTraverseMode linkTraverseMode, int areaMask, Action<int, Data.Person.MovementResult> onMovementComplete)
		{
			if (!runningExercise) {
				Vector3 delta = targetWorldPos - transform.position;
				var deltaMagnitude = delta.magnitude;
				// Mathf.Epsilon keeps a zero stopping distance from turning a zero delta into a
				// navigation request.
				if (deltaMagnitude > Math.Max(navMeshAgent.stoppingDistance, Mathf.Epsilon)) {
					var speed = GetMovementSpeed(movementSettingsInfo.mode);

					if (navigationController.NavigateTo(targetWorldPos, speed, linkTraverseMode, movementSettingsInfo.priorityDelta, areaMask)) {
						bool stoppedNavigation = false;
						int rotateTweenId = -1;
						// Waits for path calculation, but stops waiting if navigation is turned
						// off in the meantime.
						if (navigationController.enabled && navMeshAgent.pathPending) {
							// Wait until the path has been calculated.
							yield return new WaitWhile(
									delegate {
										return navigationController.enabled && navMeshAgent.pathPending;
									});
						}
						if (navigationController.enabled) {
							if (actorSettings.moveStartRotationSpeed > 0.0f) {
								Vector3 normalizedSteeringDir = (navMeshAgent.steeringTarget - transform.position).normalized;
								normalizedSteeringDir.y = 0.0f;
								if (normalizedSteeringDir != Vector3.zero) {
									// Rotate towards new movement direction.
									Quaternion newRotation = Quaternion.LookRotation(normalizedSteeringDir);
									float angle = Quaternion.Angle(newRotation, transform.rotation);
									if (angle > 0.0f) {
										// Automatic agent rotation is suspended so it does not
										// fight the start-up turn; it is restored further down in
										// every case.
										navMeshAgent.updateRotation = false;
										// Time is the angle divided by the speed in degrees per
										// second; for example, 90 degrees at 180 gives 0.5 s.
										float timeToRotate = (1.0f / actorSettings.moveStartRotationSpeed) * angle;
										rotateTweenId = LeanTween.rotate(gameObject, newRotation.eulerAngles, timeToRotate).id;
									}
								}
							}

							blendAnimations = movementSettingsInfo.blendAnimations;

							if (animator != null) {
								int walkingAnimation = (int)GetWalkingAnimation(movementSettingsInfo.mode, movementSettingsInfo.blendAnimations);
								SetAnimation(Helpers.CharacterBodyController.animCategoryWalking, walkingAnimation, 1.0f);
							}
						}
						else {
							stoppedNavigation = true;
						}

						if (rotateTweenId >= 0) {
							if (navigationController.enabled) {
								yield return new WaitWhile(
										delegate {
											return LeanTween.isTweening(rotateTweenId);
										});
							}
							else {
								// If navigation ended during set-up, the turn is cancelled instead
								// of waited for.
								LeanTween.cancel(rotateTweenId);
							}
						}

						navMeshAgent.updateRotation = true;

						if (!navigationController.enabled)
							stoppedNavigation = true;

						if (stoppedNavigation) {
							PerformStopMovement();
							ReportMovementCompleteResult(Data.Person.MovementResult.Failed, onMovementComplete);
						}
						else {
							// Any callback still pending from an earlier movement learns that it
							// was superseded; only then is the new callback attached to await
							// OnNavigationComplete.
							ReportMovementCompleteResult(Data.Person.MovementResult.UpdatedDestination);

							this.onMovementComplete += onMovementComplete;
						}
					}
					else {
						PerformStopMovement();
						ReportMovementCompleteResult(Data.Person.MovementResult.Failed, onMovementComplete);
					}
				}
				else {
					// The hop is animated only when a quick-interpolation distance is configured
					// and exceeded. For example, with stopping distance 0.5, threshold 0.1 and a
					// gap of 0.3, it interpolates; with a gap of 0.05, it just stops.
					if (runtimeCharacterSetupData.csd.quickInterpolationDistance > Mathf.Epsilon && deltaMagnitude > runtimeCharacterSetupData.csd.quickInterpolationDistance) {
						NavigationPoint interpolationPoint = new NavigationPoint(
								targetWorldPos,
								transform.rotation,
								runtimeCharacterSetupData.csd.quickInterpolationTime,
								runtimeCharacterSetupData.csd.quickInterpolationTime);
						yield return interpolationPoint.InterpolateTo(gameObject);
					}

					PerformStopMovement();
					ReportMovementCompleteResult(Data.Person.MovementResult.Complete, onMovementComplete);
				}
			}
		}

		/// <summary>
		/// A negative loopCount ends the emote after the first transition. A loopCount of 0 waits
		/// for one completion event, and N waits until the router reports loop N or higher. During
		/// an exercise nothing runs and onComplete is not called.
		/// </summary>
		private IEnumerator PlayEmoteAnimationJob(Data.Person.AnimationSocial animationId, int loopCount, Action onComplete)
		{
			if (!runningExercise) {
				// Emotes play only when not navigating and when an idle or social animation is
				// playing; otherwise onComplete is called right away.
				if (animator != null && (navigationController == null || !navigationController.enabled) && IsOneOfAnimationCategories(
						Helpers.CharacterBodyController.animCategoryIdlePassive,
						Helpers.CharacterBodyController.animCategoryIdleComplete,
						Helpers.CharacterBodyController.animCategorySocial)) {
					SetAnimation(Helpers.CharacterBodyController.animCategorySocial, (int)animationId, 1.0f);

					yield return new WaitUntil(
							delegate {
								return !animator.IsInTransition(0);
							});

					if (animationCompleteRouter != null && loopCount >= 0) {
						if ((navigationController == null || !navigationController.enabled) && IsAnimation(Helpers.CharacterBodyController.animCategorySocial)) {
							bool finished = false;
							UnityAction<int> eventListener = delegate (int currentLoop) {
								// loopCount == 0 is default for the animation, just wait until it finishes.
								if (loopCount == 0 || currentLoop >= loopCount) {
									finished = true;
								}
							};

							animationCompleteRouter.animationCompleteEvent.AddListener(eventListener);
							yield return new WaitUntil(
								delegate {
									// Also stops waiting if navigation starts or another animation
									// category takes over, so an interrupted emote does not block
									// the queue.
									return finished || (navigationController != null && navigationController.enabled) || !IsAnimation(Helpers.CharacterBodyController.animCategorySocial);
								});
							// The listener is removed before idling, so later loop events from the
							// router no longer reach this closure.
							animationCompleteRouter.animationCompleteEvent.RemoveListener(eventListener);

							SetIdle();
							yield return new WaitUntil(
								delegate {
									return !animator.IsInTransition(0);
								});

							if (onComplete != null)
								onComplete();
						}
						else {
							if (onComplete != null)
								onComplete();
						}
					}
					else {
						if (onComplete != null)
							onComplete();
					}
				}
				else {
					if (onComplete != null)
						onComplete();
				}
			}
		}

		#endregion
		#region Event handling methods

		private int OnGetStoppedAvoidanceDelta()
		{
			// Returns 0 once Destroy has cleared personInfo.
			return personInfo == null ? 0 : personInfo.stoppedAvoidanceDelta;
		}

		private void OnNavigationUpdate()
		{
			NotifyPositionUpdate();
		}

		private void OnNavigationComplete(NavigationHelpers.NavigationController.NavigationResult result)
		{
			// Resets the blend parameter and the idle pose before reporting, so callbacks see the
			// character already at rest.
			if (animator != null) {
				if (blendAnimations)
					animator.SetFloat(actorSettings.velocityAnimatorParameterHashId, 0);

				blendAnimations = false;

				SetIdle();
			}

			NotifyPositionUpdate();

			// Complete, Failed and Stuck are passed to the pending callback; any other result
			// leaves the callback waiting.
			switch (result) {
			case NavigationHelpers.NavigationController.NavigationResult.Complete:
				ReportMovementCompleteResult(Data.Person.MovementResult.Complete);
				break;
			case NavigationHelpers.NavigationController.NavigationResult.Failed:
				ReportMovementCompleteResult(Data.Person.MovementResult.Failed);
				break;
			case NavigationHelpers.NavigationController.NavigationResult.Stuck:
				ReportMovementCompleteResult(Data.Person.MovementResult.Stuck);
				break;
			}
		}

		#endregion
		#region Action methods

		private void RotateTowardsCamera()
		{
			DoLookAt(Camera.main.transform.position, this.actorSettings.rotateToCameraSpeed);
		}

		private void SelectionPingScale()
		{
			// Runs only when both a scale and a time are configured; a ping-pong count of 1 grows
			// the character to the target scale and back once.
			if (actorSettings.selectionPingScale.magnitude > 0.0f && actorSettings.selectionPingTime > 0.0f) {
				LeanTween.scale(this.gameObject, actorSettings.selectionPingScale, this.actorSettings.selectionPingTime).setLoopPingPong(1);
			}
		}

		private void ShowSelectionCursor()
		{
			// A cursor is requested only when none is assigned, so repeated selections do not
			// collect several cursors.
			if (assignedCursor == null) {
				var cursor = sharedDataProvider.GetCursorObject(cursorType);

				if (cursor != null) {
					// The cursor is parented with its local pose kept, so it sits in the same
					// place relative to every character.
					cursor.transform.SetParent(this.transform, worldPositionStays: false);
					cursor.SetActive(true);

					assignedCursor = cursor;
				}
			}
		}

		private void NotifyPositionUpdate()
		{
			if (onCharacterActorPositionUpdated != null) {
				// The coordinates come from the local position, which is relative to the room
				// object after TransferToRoom.
				var roomLocalPosition = roomConductor.coordsMapper.ConvertPositionToRoomCoordinatesRounded(this.transform.localPosition);
				var roomLocalYaw = transform.localRotation.eulerAngles.y;

				onCharacterActorPositionUpdated(id, roomLocalPosition, roomLocalYaw);
			}
		}

		private int SelectNavMeshAgentAreaMask(Data.Person.PersonState state)
		{
			// Characters moving between areas use the transfer mask; every other state uses the
			// normal walking mask.
			switch (state) {
			case Data.Person.PersonState.Entering:
			case Data.Person.PersonState.Leaving:
			case Data.Person.PersonState.InQueue:
				return runtimeCharacterSetupData.transferAreaMask;
			}

			return runtimeCharacterSetupData.normalWalkAreaMask;
		}

		private void HideSelectionCursor()
		{
			if (assignedCursor != null) {
				// Before the shared cursor is deactivated, RememberParent hands it back to its
				// earlier parent.
				var rememberParent = assignedCursor.GetComponent<Actions.RememberParent>();
				if (rememberParent != null)
					rememberParent.ResetParent();

				assignedCursor.SetActive(false);
				assignedCursor = null;
			}
		}

		/// <summary>
		/// Turns to face the point on the horizontal plane. A positive speed queues a timed turn,
		/// for example 45 degrees at 90 per second takes 0.5 s. A speed of zero or below snaps the
		/// rotation immediately. When no turn is needed, onComplete is called directly; a queued
		/// turn calls it from LookAtJob.
		/// </summary>
		private void DoLookAt(Vector3 worldLookAtPosition, float rotationSpeed, Action onComplete = null)
		{
			Vector3 lookAtDirection = worldLookAtPosition - transform.position;
			lookAtDirection.y = 0;
			if (lookAtDirection != Vector3.zero) {
				lookAtDirection.Normalize();
				Quaternion lookRotation = Quaternion.LookRotation(lookAtDirection);
				if (rotationSpeed > 0.0f) {
					float phi = Quaternion.Angle(lookRotation, transform.rotation);
					if (phi > 0.0f) {
						float t = (1.0f / rotationSpeed) * phi;

						QueueJob(LookAtJob(t, lookRotation.eulerAngles, onComplete));

						return;
					}
				}
				else {
					transform.rotation = lookRotation;
				}
			}

			if (onComplete != null)
				onComplete();
		}

		private void PerformStopMovement()
		{
			// The controller is stopped and a position update sent only while navigation is
			// active. The animation reset below runs whenever an animator exists.
			if (navMeshAgent != null && navigationController != null && navigationController.enabled) {
				navigationController.StopMovement();

				NotifyPositionUpdate();
			}

			if (animator != null) {
				if (blendAnimations)
					animator.SetFloat(actorSettings.velocityAnimatorParameterHashId, 0);

				blendAnimations = false;

				SetIdle();
			}
		}

		private float GetMovementSpeed(Data.Person.MovementMode mode)
		{
			// The mode index is clamped to the array bounds, so with 3 speeds, mode 5 uses index
			// 2. An empty array gives index -1 and throws.
			var modeIdx = System.Math.Min(actorSettings.movementSpeeds.Length - 1, System.Math.Max(0, (int)mode));
			return actorSettings.movementSpeeds[modeIdx];
		}

		// Corrects movement destination so it doesn't collide with nav mesh obstacles.
		private Vector3 CorrectMovementDestination(Vector3 newWorldPosition)
		{
			// The sample radius is the smaller of ten agent radii and the distance to the target.
			// With radius 0.5, a target 3 away searches 3, and one 8 away searches 5. If the
			// sampling fails, the point is kept as it is.
			if (Math.Abs(movementDestination.distanceMultiplier) > navMeshAgent.radius) {
				NavMeshHit navMeshHit;
				if (navigationController.SamplePosition(
						newWorldPosition,
						Math.Min(navMeshAgent.radius * 10.0f, Vector3.Distance(transform.position, newWorldPosition)),
						out navMeshHit)) {
					newWorldPosition = navMeshHit.position;
				}
			}
			return newWorldPosition;
		}

		#endregion
		#region Debug methods

		/// <summary>
		/// Calls to these helpers are compiled only when UNITY_EDITOR is defined, and their bodies
		/// are empty, so even then they have no effect.
		/// </summary>
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogLocal(string label)
		{
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogLocal(string label, string format, params object[] args)
		{
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogWarningLocal(string label)
		{
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogWarningLocal(string label, string format, params object[] args)
		{
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogErrorLocal(string label)
		{
		}

		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		private void DebugLogErrorLocal(string label, string format, params object[] args)
		{
		}

		#endregion
	}
}
