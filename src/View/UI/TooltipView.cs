using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace View.UI
{
    /// <summary>
    /// Tooltip that is positioned next to a target element. The last instance to run Awake becomes
    /// the static instance.
    /// </summary>
    public class TooltipView : Base.UIGenericMonoBehaviour
    {
        public static TooltipView instance;

        RectTransform magnetTarget;
        bool needUpdate;
        Camera guiCamera;
        CanvasGroup canvasGroup;
        public Vector2 magnetXMargin = Vector2.zero;
        public float screenMargin = 10f;

        public string title
        {
            set
            {
                // A null title hides the title text instead of clearing it.
                if (value != null) genericView.SetText("titleText", value);
                genericView.SetActive("titleText", value != null);
            }
        }

        public string description
        {
            set
            {
                genericView.SetText("descriptionText", value);
            }
        }

        public float delay { get; set; }

        void Awake()
        {
            // With an overlay canvas, worldCamera is null, and RectTransformUtility then uses
            // screen coordinates directly.
            Canvas canvas = GetComponentInParent<Canvas>();
            guiCamera = canvas.worldCamera;
            canvasGroup = GetComponent<CanvasGroup>();
            instance = this;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show(RectTransform target)
        {
            transform.SetAsLastSibling();
            MagnetTo(target);
            // If the tooltip is already visible, it only retargets without a new delay. The
            // fade-in delay runs only when the tooltip is shown from a hidden state.
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                // The tooltip is active but transparent, so it gets laid out and positioned before
                // it becomes visible.
                canvasGroup.alpha = 0f;
                // A negative delay falls back to 0.5 seconds.
                StartCoroutine(ShowDelayed(delay >= 0f ? delay : 0.5f));
            }
        }

        /// <summary>
        /// Показываем подсказку по истечении времени задержки
        /// </summary>
        IEnumerator ShowDelayed(float delay)
        {
            yield return new WaitForSeconds(delay);
            canvasGroup.alpha = 1f;
        }

        /// <summary>
        /// Привязываем tooltip к transform элемента
        /// </summary>
        void MagnetTo(RectTransform target)
        {
            magnetTarget = target;
            needUpdate = true;
        }

        /// <summary>
        /// Распологаем tooltip в LateUpdate для корректного положения по оси Y
        /// </summary>
        public void LateUpdate()
        {
            // Positioning runs once per Show. The tooltip does not follow a target that moves
            // afterwards.
            if (!needUpdate)
                return;

            needUpdate = false;
            UpdateMagnet();
        }

        /// <summary>
        /// Переводит rectTransform в координаты на экране
        /// </summary>
        Rect RectTransformToScreenSpace(RectTransform rectTransform)
        {
            // rect.min is the lower-left corner, whatever the pivot. The size is twice the distance
            // from that corner to the center.
            Vector3 worldMin = rectTransform.TransformPoint(rectTransform.rect.min);
            Vector3 worldCenter = rectTransform.TransformPoint(rectTransform.rect.center);
            Vector2 screenMin = RectTransformUtility.WorldToScreenPoint(guiCamera, worldMin);
            Vector2 screenCenter = RectTransformUtility.WorldToScreenPoint(guiCamera, worldCenter);
            return new Rect(
                screenMin,
                (screenCenter - screenMin) * 2f
            );
        }

        /// <summary>
        /// Вычисляет положение подсказки с учетом координат цели, границ экрана и лимита отступа
        /// </summary>
        void UpdateMagnet()
        {
            Rect targetRect = RectTransformToScreenSpace(magnetTarget);
            Rect tooltipRect = RectTransformToScreenSpace((RectTransform)transform);
            // x widens the target on the left and y on the right, so unequal values shift the
            // centre the tooltip aligns to.
            targetRect.xMin -= magnetXMargin.x;
            targetRect.xMax += magnetXMargin.y;

            // вычисляем X
            float resultX = targetRect.center.x;
            // The centre is clamped so the whole tooltip stays inside the screen. Example: width
            // 200 and margin 10 keep the centre at x of 110 or more.
            if (resultX - tooltipRect.width / 2 - screenMargin < 0)
                resultX = tooltipRect.width / 2 + screenMargin;
            if (resultX + tooltipRect.width / 2 + screenMargin > Screen.width)
                resultX = Screen.width - tooltipRect.width / 2 - screenMargin;

            // вычисляем Y по сдвигу
            // посчитал, нижний и верхний выход за экран,
            // так как используются разные параметры для вычисления положения (pivot перевернут)
            float resultY = targetRect.yMax + tooltipRect.height / 2;
            // The tooltip is placed above the target by default and flipped below when the top
            // would go past the screen. The bottom edge is not checked.
            if (resultY + tooltipRect.height / 2 + screenMargin > Screen.height)
                resultY = targetRect.yMin - tooltipRect.height / 2;

            SetPositionInScreenSpace((RectTransform)transform, new Vector2(resultX, resultY));
        }

        /// <summary>
        /// Распологает tooltip по координатам, переведя в систему координат родителя
        /// </summary>
        static void SetPositionInScreenSpace(RectTransform transform, Vector2 position)
        {
            var canvasRect = (RectTransform)transform.GetComponentInParent<Canvas>().transform;
            var canvasSize = canvasRect.rect.size;
            // Screen coordinates are turned into an offset from the centre and scaled to canvas
            // units. Example: screen 1920 and canvas 1080 map x 1920 to 540. This is correct only
            // with anchors at the canvas centre.
            position.x -= Screen.width / 2.0f;
            position.y -= Screen.height / 2.0f;
            position.x *= canvasSize.x / Screen.width;
            position.y *= canvasSize.y / Screen.height;
            transform.anchoredPosition = position;
        }
    }
}
