// Stand-in for Unity's UnityEngine.UI (Graphic, Text, Image, Outline, Selectable, Button, Slider, Toggle, InputField, LayoutUtility) (the host engine is not rebuilt here).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Outline : MonoBehaviour
	{
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		// Interactable, and no CanvasGroup above it turns interaction off.
		public bool IsInteractable()
		{
			for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<CanvasGroup>()?.interactable == false) return false;
			return interactable && isActiveAndEnabled;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		/// <summary>
		/// Any pointer button clicks here, since eventData is ignored; Unity's Button reacts only
		/// to the left button.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float valueSet;
		/// <summary>
		/// Changing minValue or maxValue does not re-clamp value here, unlike Unity's Slider, which
		/// re-clamps and may fire onValueChanged.
		/// </summary>
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float value
		{
			get => valueSet;
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == valueSet) return;
				valueSet = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool isOnSet = true;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn
		{
			get => isOnSet;
			set { if (isOnSet == value) return; isOnSet = value; onValueChanged.Invoke(value); }
		}
		public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }
		string textSet = "";
		public int characterLimit { get; set; }
		public bool isFocused { get; private set; }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public string text
		{
			get => textSet;
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == textSet) return;
				textSet = v;
				onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() => isFocused = true;
		// Ends the edit: onEndEdit gets the text, as when the player presses Return.
		public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(textSet); }
	}

	public static class LayoutUtility
	{
		// 10 units a character of the Text on that object; 0 without one.
		public static float GetPreferredWidth(RectTransform rect)
		{
			Text t = rect == null ? null : rect.GetComponent<Text>();
			return t == null || t.text == null ? 0f : 10f * t.text.Length;
		}
	}
}
