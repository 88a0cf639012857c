// Stand-in for Unity's UI components (UnityEngine.UI): Graphic, Image, Text, Button, Slider,
// Scrollbar, ScrollRect, GridLayoutGroup. Nothing is drawn or laid out; the components keep
// the state the scripts set and read (texts, fill amounts, sprites, colours, scroll positions),
// and a Button passes a tap (the host's `onClick.Invoke()`) to its listeners only while it is
// interactable and active and enabled, as a real tap would. A ScrollRect's drag handlers (the
// host's drag command) move its normalized position with the drag, as dragging its content does.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		// Which graphic each material was made for; kept outside the fields, so a clone made by
		// copying (and remapping) fields still sees that the material is its template's.
		static readonly ConditionalWeakTable<Material, Graphic> materialOwners = new ConditionalWeakTable<Material, Graphic>();

		Color graphicColor = Color.white;
		Material graphicMaterial;

		public virtual Color color
		{
			get { return graphicColor; }
			set { graphicColor = value; }
		}

		// This graphic's own placeholder material, made on first use, so a shader value set on
		// one image does not reach another.
		public virtual Material material
		{
			get
			{
				Graphic owner;
				if (graphicMaterial == null || !materialOwners.TryGetValue(graphicMaterial, out owner) || !ReferenceEquals(owner, this))
				{
					graphicMaterial = graphicMaterial != null ? new Material(graphicMaterial) : new Material();
					materialOwners.AddOrUpdate(graphicMaterial, this);
				}
				return graphicMaterial;
			}
			set
			{
				graphicMaterial = value;
				if (value != null)
					materialOwners.AddOrUpdate(value, this);
			}
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Image : Graphic
	{
		Sprite imageSprite;
		Sprite imageOverrideSprite;
		float imageFillAmount = 1f;

		public Sprite sprite
		{
			get { return imageSprite; }
			set { imageSprite = value; }
		}

		// The sprite shown: the override when one is set, else sprite.
		public Sprite overrideSprite
		{
			get { return imageOverrideSprite != null ? imageOverrideSprite : imageSprite; }
			set { imageOverrideSprite = value; }
		}

		public float fillAmount
		{
			get { return imageFillAmount; }
			set { imageFillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : Graphic
	{
		string textValue = "";

		public string text
		{
			get { return textValue; }
			set { textValue = value == null ? "" : value; }
		}

		public int fontSize = 14;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();

		public Button()
		{
			onClick.invokeGate = CanBeTapped;
		}

		// Unity makes each object's events its own; a clone whose onClick came from its template
		// claims it again when it comes to life.
		void Awake()
		{
			if (onClick != null)
				onClick.invokeGate = CanBeTapped;
		}

		bool CanBeTapped()
		{
			return interactable && isActiveAndEnabled;
		}
	}

	public class Slider : Selectable
	{
	}

	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		float scrollValue;

		public ScrollEvent onValueChanged = new ScrollEvent();

		// 0 to 1; a change is reported to onValueChanged, as moving the handle does.
		public float value
		{
			get { return scrollValue; }
			set
			{
				float clamped = Mathf.Clamp01(value);
				if (clamped == scrollValue)
					return;
				scrollValue = clamped;
				if (onValueChanged != null)
					onValueChanged.Invoke(clamped);
			}
		}
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;

		// Kept as set (the scripts step past 0 and 1 and read the value back); nothing is laid out.
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		// A drag carries the content with the pointer: the normalized position moves by the drag
		// (screen pixels, taken as canvas units) over the part of the content larger than the view
		// (the viewport, else this object's rect).
		public virtual void OnDrag(PointerEventData eventData)
		{
			RectTransform view = viewport != null ? viewport : transform as RectTransform;
			if (content == null || view == null)
				return;
			float width = content.rect.width - view.rect.width;
			float height = content.rect.height - view.rect.height;
			if (horizontal && width > 0f)
				horizontalNormalizedPosition -= eventData.delta.x / width;
			if (vertical && height > 0f)
				verticalNormalizedPosition -= eventData.delta.y / height;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}

	public class GridLayoutGroup : UIBehaviour
	{
		public int constraintCount = 2;
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing = Vector2.zero;
	}
}
