// Stand-in for the Unity engine API, written for this project: UnityEngine.UI (Graphic, Text,
// Image, Selectable, Button, ScrollRect, layout groups) and the canvas classes. Nothing is drawn:
// the components hold what the game sets. A UI component makes its object's Transform a
// RectTransform, as in the engine.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0
	}

	// A root canvas's RectTransform is the size of the screen.
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material defaultMat;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;

		// The shared material of UI graphics that have none of their own.
		public static Material defaultGraphicMaterial
		{
			get
			{
				if (defaultMat == null)
				{
					defaultMat = new Material(Shader.Find("UI/Default"));
					defaultMat.name = "Default UI Material";
				}
				return defaultMat;
			}
		}

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material defaultMaterial
		{
			get { return defaultGraphicMaterial; }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultMaterial; }
			set { m_Material = value; }
		}

		public virtual bool raycastTarget
		{
			set { }
		}

		public RectTransform rectTransform
		{
			get { return gameObject.UseRectTransform(); }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		protected Text()
		{
		}

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Filled = 3
		}

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		protected Image()
		{
		}

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Type type { get; set; }

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] bool m_Interactable = true;

		protected Selectable()
		{
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Graphic targetGraphic { get; set; }

		public Image image
		{
			get { return targetGraphic as Image; }
		}

		public virtual bool IsInteractable()
		{
			return m_Interactable;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		protected Button()
		{
		}

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}

		// A press reaches the handlers only while the button is active and interactable.
		void Press()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			m_OnClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		protected ScrollRect()
		{
		}

		public RectTransform content { get; set; }

		// 0 is the bottom end, 1 the top (the stand-in keeps nothing).
		public float verticalNormalizedPosition
		{
			set { }
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }

		// A drag moves the content.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null)
			{
				return;
			}
			content.anchoredPosition += eventData.delta;
		}
	}

	// Layout groups hold their settings; nothing is laid out.
	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		protected GridLayoutGroup()
		{
		}

		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
	}

	public class CanvasScaler : UIBehaviour
	{
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}
