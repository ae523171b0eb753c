/*
 * Tutorial overlay that darkens the screen around a highlighted rectangle and shows text hints or
 * a modal message. A nested targeter holds two getters, for the rectangle's center and half-size
 * in this view's local space, taken from a world position, a UI element or nothing. While the
 * rectangle shows, Update asks the targeter whether either value changed. If so, it resizes four
 * shadow panels around the rectangle and one center panel over it. Hiding the modal forwards to
 * onHideHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using Logic;
using View.UI.OverheadUI;
using View.UI.Base;
using System;
using Helpers;

namespace View.UI
{
    public class TutorialMsgView : UIGenericMonoBehaviour
    {
        /// <summary>
        /// The getters are evaluated on every check, so a moving target keeps the rectangle
        /// following it.
        /// </summary>
        private class TutorialShadowTargeter
        {
            private readonly RectTransform root;
            private readonly Camera mainCamera;

            private Func<Vector2> rectSizeGetter;
            private Func<Vector2> rectScreenCenterGetter;

            // NaN equals no value, so the first WasUpdated always reports a change.
            private Vector2 centerBuffer = new Vector2(float.NaN, float.NaN);
            private Vector2 sizeBuffer = new Vector2(float.NaN, float.NaN);

            private TutorialShadowTargeter()
            {

            }

            public TutorialShadowTargeter(RectTransform root, Camera mainCamera)
            {
                this.root = root;
                this.mainCamera = mainCamera;
            }

            /// <summary>
            /// Both properties need a SetTarget overload to have set their getter first, since
            /// calling a null delegate throws.
            /// </summary>
            public Vector2 rectSize { get { return this.rectSizeGetter(); } }

            public Vector2 rectScreenCenter { get { return this.rectScreenCenterGetter(); } }

            public void SetTarget(IWorldPositionProvider provider, Vector2 targetSize, Vector2 targetOffset)
            {
                rectScreenCenterGetter = () =>
                {
                    Vector3 worldTargetPosition = provider.GetWorldPosition();
                    Vector2 rootViewportSize = root.rect.size;
                    // The viewport point runs 0 to 1 on each axis, so scaling by the root size
                    // gives local units. For example, (0.5, 0.25) on a 1080 by 1920 root becomes
                    // (540, 480) before the offset is added.
                    Vector2 viewportCenterVect = mainCamera.WorldToViewportPoint(worldTargetPosition);
                    viewportCenterVect.x *= rootViewportSize.x;
                    viewportCenterVect.y *= rootViewportSize.y;
                    return viewportCenterVect + targetOffset;
                };

                rectSizeGetter = () =>
                {
                    // UpdateShadowRect treats this as a half-size, so a targetSize of (100, 50)
                    // gives a hole 200 by 100.
                    return targetSize;
                };
            }

            public void SetTarget()
            {
                // A zero root size gives center (0, 0) and a zero half-size. The hole collapses to
                // a point, and the right panel spans the whole view.
                rectScreenCenterGetter = () =>
                {
                    Vector3 worldTargetPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    Vector2 rootViewportSize = new Vector2(0.0f, 0.0f);
                    Vector2 viewportCenterVect = mainCamera.WorldToViewportPoint(worldTargetPosition);
                    viewportCenterVect.x *= rootViewportSize.x;
                    viewportCenterVect.y *= rootViewportSize.y;
                    return viewportCenterVect;
                };
                rectSizeGetter = () =>
                {
                    return new Vector2(0.0f, 0.0f);
                };
            }

            public void SetTarget(RectTransform rectTransform)
            {
                rectScreenCenterGetter = () =>
                {
                    Vector3 screenCenterPosition = rectTransform.TransformPoint(rectTransform.rect.center);
                    // The element's center goes to world space, then into root's local space
                    // relative to its pivot. Adding half the root size shifts the origin, so with
                    // a centered pivot, (0, 0) in a 1080 by 1920 root becomes (540, 960).
                    return (Vector2)root.InverseTransformPoint(screenCenterPosition) + root.rect.size / 2.0f;
                };
                rectSizeGetter = () =>
                {
                    // Half the element's size, because UpdateShadowRect spans center minus size to
                    // center plus size.
                    return rectTransform.rect.size / 2.0f;
                };
            }

            public bool WasUpdated()
            {
                // The new values are stored on a change, so the same center and size report true
                // only once.
                Vector2 actualCenter = this.rectScreenCenter;
                Vector2 actualSize = this.rectSize;
                if(this.centerBuffer != actualCenter || this.sizeBuffer != actualSize)
                {
                    centerBuffer = actualCenter;
                    sizeBuffer = actualSize;
                    return true;
                }
                return false;
            }
        }

        TutorialShadowTargeter shadowTargeter;

        bool isRectShowingBuffer;
        /// <summary>
        /// Turning it on lays out the rectangle before activating the root, so the first visible
        /// frame is already placed. Update reads the buffer to decide whether to keep following the
        /// target.
        /// </summary>
        bool isRectShowing { get => isRectShowingBuffer; set { if (value) UpdateShadowRect(); genericView.SetActive("rectRoot", value); isRectShowingBuffer = value;} }

        public TutorialModalMsgView modalMsgView { get => genericView.GetComponent<TutorialModalMsgView>("modalMsgView"); }

        public UnityEngine.Events.UnityEvent onHideHandler = new UnityEngine.Events.UnityEvent();

        string content
        {
            set
            {
                genericView.SetText("descriptionTextLeft", value);
                genericView.SetText("descriptionTextRight", value);
            }
        }

        RectTransform leftPart;
        RectTransform rightPart;
        RectTransform topPart;
        RectTransform bottomPart;
        RectTransform centerPart;
        Color defaultColor;

        void Awake()
        {
            leftPart = genericView.GetComponent<RectTransform>("leftShadowPart");
            rightPart = genericView.GetComponent<RectTransform>("rightShadowPart");
            topPart = genericView.GetComponent<RectTransform>("topShadowPart");
            bottomPart = genericView.GetComponent<RectTransform>("bottomShadowPart");
            centerPart = genericView.GetComponent<RectTransform>("centerShadowPart");
            defaultColor = leftPart.GetComponent<Image>().color;

            // This runs before the targeter exists, which works only because a false value skips
            // UpdateShadowRect.
            isRectShowing = false;
            this.shadowTargeter = new TutorialShadowTargeter(GetComponent<RectTransform>(), Camera.main);
            // The modal's hide is forwarded to this view's own onHideHandler.
            modalMsgView.OnHideHandler.AddListener(() => this.onHideHandler.Invoke());
        }

        public void ShowTextHint(string message, bool anchoredAtLeftSide)
        {
            this.content = message;
            genericView.SetActive("messagePanelLeft", anchoredAtLeftSide);
            genericView.SetActive("messagePanelRight", !anchoredAtLeftSide);
        }

        public void ShowModalMessage(string title, string message)
        {
            modalMsgView.title = title;
            modalMsgView.content = message;
            modalMsgView.Show();
        }

        public void HideTextHint()
        {
            genericView.SetActive("messagePanelLeft", false);
            genericView.SetActive("messagePanelRight", false);
        }

        public void ShowRectAt(IWorldPositionProvider provider, Vector2 rectTargetSize, Vector2 rectTargetOffset, bool isShadowVisible)
        {
            this.shadowTargeter.SetTarget(provider, rectTargetSize, rectTargetOffset);
            // SetTarget must come first, because turning isRectShowing on runs UpdateShadowRect,
            // which calls the new getters.
            this.isRectShowing = true;
            this.SetShadowVisibility(isShadowVisible);
        }

        public void ShowBlockRect(bool isShadowVisible)
        {
            this.shadowTargeter.SetTarget();
            isRectShowing = true;
            this.SetShadowVisibility(isShadowVisible);
        }

        public void ShowRectAt(RectTransform rectTransform, bool isShadowVisible)
        {
            this.shadowTargeter.SetTarget(rectTransform);
            this.isRectShowing = true;
            this.SetShadowVisibility(isShadowVisible);
        }

        private void SetShadowVisibility(bool isShadowVisible)
        {
            // Hidden shadows use fully transparent black. Shown ones restore the color read in
            // Awake, and the center panel becomes opaque white.
            var color = (!isShadowVisible) ? new Color(0.0f, 0.0f, 0.0f, 0.0f) : defaultColor;

            leftPart.GetComponent<Image>().color = color;
            rightPart.GetComponent<Image>().color = color;
            topPart.GetComponent<Image>().color = color;
            bottomPart.GetComponent<Image>().color = color;
            centerPart.GetComponent<Image>().color = (!isShadowVisible) ? new Color(0.0f, 0.0f, 0.0f, 0.0f) : new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        public void HideRect()
        {
            this.isRectShowing = false;
        }

        void Update()
        {
            if (this.isRectShowing)
            {
                UpdateShadowRect();
            }
        }

        void UpdateShadowRect()
        {
            // When neither center nor size has changed, the five panels keep their last layout.
            if (!shadowTargeter.WasUpdated()) return;
            Vector2 rectScreenCenter = shadowTargeter.rectScreenCenter;
            Vector2 rectSize = shadowTargeter.rectSize;

            Vector2 selfSize = GetComponent<RectTransform>().rect.size;
            // rectSize is a half-size, so the corners are center minus and plus size. With center
            // (540, 960) and size (100, 50), they are (440, 910) and (640, 1010).
            Vector2 leftBottomCoords = rectScreenCenter - rectSize;
            Vector2 rightTopCoords = rectScreenCenter + rectSize;

            // Left and right panels take the full height, bottom and top fill the column between
            // them, and the center panel covers the hole. Continuing the example in a 1080 by 1920
            // view: left is 440 wide, right starts at 640 and is 440 wide, bottom is 200 by 910,
            // and top starts at 1010 and is 910 tall.
            leftPart.anchoredPosition = Vector2.zero;
            leftPart.sizeDelta = new Vector2(leftBottomCoords.x, selfSize.y);

            rightPart.anchoredPosition = new Vector2(rightTopCoords.x, 0.0f);
            rightPart.sizeDelta = new Vector2(selfSize.x - rightTopCoords.x, selfSize.y);

            bottomPart.anchoredPosition = new Vector2(leftBottomCoords.x, 0.0f);
            bottomPart.sizeDelta = new Vector2(rightTopCoords.x - leftBottomCoords.x, leftBottomCoords.y);

            topPart.anchoredPosition = new Vector2(leftBottomCoords.x, rightTopCoords.y);
            topPart.sizeDelta = new Vector2(rightTopCoords.x - leftBottomCoords.x, selfSize.y - rightTopCoords.y);

            centerPart.anchoredPosition = leftBottomCoords;
            centerPart.sizeDelta = rightTopCoords - leftBottomCoords;
        }
    }
}
