/*
 * Checks the tutorial overlay, the tooltip, the camera transition and the trainer views on a
 * simulated Unity host that is reset around every test. The helpers send clicks through a view's
 * alias lookup, create sized rect transforms, and build a 1000 by 2000 tutorial with a camera and
 * black shadow strips. The tutorial's hole is checked through five strips, left, right, bottom,
 * top and center, each read as an anchored position and a size.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Presentation.Base;
using View.CameraHelpers;
using View.UI;
using View.UI.Base;
using View.UI.OverheadUI;
using Xunit;

namespace Kingdom.Tests.View
{
	public class UITests : IDisposable
	{
		public UITests()
		{
			UnityHost.Reset();
		}

		public void Dispose()
		{
			UnityHost.Reset();
		}

		/// <summary>
		/// Looks the button up by its alias in the generic view and sends it a click event with
		/// default data.
		/// </summary>
		static void Click(UIGenericView view, string alias)
		{
			view.GetComponent<Button>(alias).OnPointerClick(new PointerEventData());
		}

		static RectTransform Rect(string name, Transform parent, Vector2 size, Vector2 position)
		{
			RectTransform rect = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
			rect.SetParent(parent, false);
			rect.sizeDelta = size;
			rect.anchoredPosition = position;
			return rect;
		}

		class FixedPosition : IWorldPositionProvider
		{
			public Vector3 position;
			public Vector3 GetWorldPosition() { return position; }
			public bool allowUpdate { get; set; }
			public bool enabled { get; set; }
		}

		/// <summary>
		/// The strips are coloured black while the object is inactive, before the view is
		/// activated, so the tests can see when a later call changes their colour.
		/// </summary>
		TutorialMsgView MakeTutorial()
		{
			new GameObject("camera").AddComponent<Camera>();
			GameObject go = new GameObject("tutorial", typeof(RectTransform));
			go.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 2000);
			go.SetActive(false);
			TutorialMsgView view = go.AddComponent<TutorialMsgView>();
			foreach (string part in new[] { "left", "right", "top", "bottom", "center" })
				view.genericView.GetComponent<Image>(part + "ShadowPart").color = Color.black;
			go.SetActive(true);
			return view;
		}

		static void AssertPart(TutorialMsgView view, string part, float x, float y, float w, float h)
		{
			RectTransform rect = view.genericView.GetComponent<RectTransform>(part + "ShadowPart");
			Assert.Equal(new Vector2(x, y), rect.anchoredPosition);
			Assert.Equal(new Vector2(w, h), rect.sizeDelta);
		}

		[Fact]
		public void TutorialShowsHoleAroundRectHintsAndRelaysModalHiding()
		{
			TutorialMsgView view = MakeTutorial();
			// The target is 200 by 100, offset (100, 300) from the centre of the 1000 by 2000
			// view. Its centre is therefore at (600, 1300) and the hole spans x 500 to 700 and y
			// 1250 to 1350.
			RectTransform target = Rect("target", view.transform, new Vector2(200, 100), new Vector2(100, 300));
			int hidden = 0;
			view.onHideHandler.AddListener(() => hidden++);

			view.ShowRectAt(target, true);
			view.ShowTextHint("Hire a trainer", true);
			view.ShowModalMessage("Title", "Text");
			// Hiding the modal message is expected to raise the tutorial's onHideHandler once.
			view.modalMsgView.Hide();

			// Left covers x 0 to 500 and right covers 700 to 1000 at full height. Bottom and top
			// fill the column above and below the hole, and center is the hole itself.
			AssertPart(view, "left", 0, 0, 500, 2000);
			AssertPart(view, "right", 700, 0, 300, 2000);
			AssertPart(view, "bottom", 500, 0, 200, 1250);
			AssertPart(view, "top", 500, 1350, 200, 650);
			AssertPart(view, "center", 500, 1250, 200, 100);
			Assert.True(view.genericView.GetGameObject("rectRoot", true).activeSelf);
			Assert.Equal("Hire a trainer", view.genericView.GetComponent<Text>("descriptionTextLeft").text);
			Assert.True(view.genericView.GetGameObject("messagePanelLeft", true).activeSelf);
			Assert.False(view.genericView.GetGameObject("messagePanelRight", true).activeSelf);
			Assert.Equal(1, hidden);
		}

		[Fact]
		public void TutorialHoleComesFromWorldCentreAndHalfSizeOrBlocksAll()
		{
			TutorialMsgView view = MakeTutorial();
			FixedPosition target = new FixedPosition { position = new Vector3(0, 0, 10) };

			// The point straight ahead of the default camera projects to the view's centre (500,
			// 1000). The offset lifts it to y 1100, and the half size of 50 by 20 gives a 100 by
			// 40 hole at (450, 1080).
			view.ShowRectAt(target, new Vector2(50, 20), new Vector2(0, 100), false);
			AssertPart(view, "center", 450, 1080, 100, 40);
			// Passing false clears the strip colour.
			Assert.Equal(new Color(0, 0, 0, 0), view.genericView.GetComponent<Image>("leftShadowPart").color);

			target.position = new Vector3(0, 0, 20);
			// Blocking collapses the left strip to zero width and stretches the right strip across
			// the whole view, which restores the black colour.
			view.ShowBlockRect(true);
			UnityHost.RunFrame(0.1f);
			AssertPart(view, "left", 0, 0, 0, 2000);
			AssertPart(view, "right", 0, 0, 1000, 2000);
			Assert.Equal(Color.black, view.genericView.GetComponent<Image>("leftShadowPart").color);

			view.HideRect();
			Assert.False(view.genericView.GetGameObject("rectRoot", true).activeSelf);

			// Blocking as the first rectangle still lays the strips out.
			view = MakeTutorial();
			view.ShowBlockRect(true);
			AssertPart(view, "right", 0, 0, 1000, 2000);
		}

		/// <summary>
		/// Returns the tooltip on a 1280 by 720 canvas. The tooltip is 200 by 100, with a canvas
		/// group and a 0.5 s delay, and is added while inactive.
		/// </summary>
		TooltipView MakeTooltip(out Transform canvas)
		{
			canvas = new GameObject("canvas", typeof(RectTransform), typeof(Canvas)).transform;
			((RectTransform)canvas).sizeDelta = new Vector2(1280, 720);
			RectTransform rect = Rect("tooltip", canvas, new Vector2(200, 100), Vector2.zero);
			rect.gameObject.AddComponent<CanvasGroup>();
			rect.gameObject.SetActive(false);
			TooltipView tooltip = rect.gameObject.AddComponent<TooltipView>();
			tooltip.delay = 0.5f;
			return tooltip;
		}

		/// <summary>
		/// Near the left or right edge the x position is clamped to ±530. Near the top, y 700, the
		/// tooltip moves to y 265 rather than the usual 15.
		/// </summary>
		[Theory]
		[InlineData(640, 300, 0, 15)]
		[InlineData(20, 300, -530, 15)]
		[InlineData(1270, 300, 530, 15)]
		[InlineData(640, 700, 0, 265)]
		public void TooltipIsClampedToScreenAndFlippedBelow(float x, float y, float expectedX, float expectedY)
		{
			Transform canvas;
			TooltipView tooltip = MakeTooltip(out canvas);

			tooltip.Show(Rect("target", canvas, new Vector2(100, 50), new Vector2(x, y)));
			UnityHost.RunFrame(0.1f);

			Assert.Equal(new Vector2(expectedX, expectedY), ((RectTransform)tooltip.transform).anchoredPosition);
		}

		[Fact]
		public void CameraTransitionAndGuiLookupGoThroughTheScene()
		{
			GameObject camera = new GameObject("camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraController>();
			camera.transform.position = new Vector3(0, 10, -10);
			camera.transform.rotation = Quaternion.Euler(45, 0, 0);
			GUIRoot root = new GameObject("_GUIRoot").AddComponent<GUIRoot>();
			BasePresentationCommon common = new BasePresentationCommon();
			bool? done = null;

			// The camera at (0, 10, −10), pitched 45 degrees, looks at the origin. Moving it so it
			// looks at (5, 0, 3) shifts it by the same x and z, to (5, 10, −7).
			common.TransitionCameraTo(new Vector3(5, 0, 3), ok => done = ok);
			for (int i = 0; i < 10; i++)
				UnityHost.RunFrame(0.1f);

			// The gui property is expected to return the GUIRoot on the object named _GUIRoot.
			Assert.Same(root, common.gui);
			Assert.True(done);
			Assert.Equal(5f, camera.transform.position.x, 3);
			Assert.Equal(-7f, camera.transform.position.z, 3);
		}

		[Fact]
		public void TrainerRowReusesItsClientSlotsByAlias()
		{
			GameObject slotPrefab = new GameObject("slotPrefab");
			slotPrefab.AddComponent<TrainerClientInfoView>();
			GameObject row = new GameObject("row");
			row.SetActive(false);
			TrainersViewItem item = row.AddComponent<TrainersViewItem>();
			item.clientSlotPrefab = slotPrefab;
			row.SetActive(true);
			TrainerClientInfoView first = item.clients[0];

			// Creating the slots again for the same holder must not add children: the four slots
			// stay, the first is the same instance, and slot names end with their index.
			TrainersViewItem.CreateClientSlots(item.genericView.GetTransform("clientsHolder", false), slotPrefab, item.genericView, item.clients);

			Assert.Equal(4, item.genericView.GetTransform("clientsHolder", false).childCount);
			Assert.Same(first, item.clients[0]);
			Assert.Equal("TrainerClientSlot_3", item.clients[3].name);
		}

		[Fact]
		public void TrainerRenameFinishesWhenTheInfoHidesWhileEditing()
		{
			TrainerInfoView view = new GameObject("info").AddComponent<TrainerInfoView>();
			int finished = 0;
			view.OnNameEditFinishCallback = () => finished++;

			view.Show();
			Click(view.genericView, "rename");
			Click(view.genericView, "rename");
			InputField input = Helpers.InputHelper._instance.GetComponent<InputField>();
			Assert.True(input.gameObject.activeSelf);
			// Hiding the view while the name is being edited must end the edit exactly once and
			// hide the shared input field.
			view.Hide();

			Assert.Equal(1, finished);
			Assert.False(input.gameObject.activeSelf);
		}
	}
}
