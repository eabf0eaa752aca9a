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
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material defaultMat;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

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
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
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
			Simple = 0,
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
			set { targetGraphic = value; }
		}

		// Interactable, and no CanvasGroup above forbids it.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
			{
				return false;
			}
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled)
				{
					if (!g.interactable)
					{
						return false;
					}
					if (g.ignoreParentGroups)
					{
						break;
					}
				}
			}
			return true;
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
			set { m_OnClick = value; }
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
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] Vector2 m_Normalized = new Vector2(0f, 1f);
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		protected ScrollRect()
		{
		}

		public RectTransform content { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;

		// 0 is the left / bottom end, 1 the right / top (the stand-in keeps the value only).
		public Vector2 normalizedPosition
		{
			get { return m_Normalized; }
			set
			{
				if (m_Normalized == value)
				{
					return;
				}
				m_Normalized = value;
				m_OnValueChanged.Invoke(value);
			}
		}

		public float verticalNormalizedPosition
		{
			get { return m_Normalized.y; }
			set { normalizedPosition = new Vector2(m_Normalized.x, value); }
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }

		// A drag moves the content along the allowed axes.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content == null)
			{
				return;
			}
			Vector2 d = eventData.delta;
			content.anchoredPosition += new Vector2(horizontal ? d.x : 0f, vertical ? d.y : 0f);
		}
	}

	// Layout groups hold their settings; nothing is laid out.
	[RequireComponent(typeof(RectTransform))]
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
