// Stand-in for the Unity engine (UnityEngine): uGUI components, UnityEvent and the event system, as plain data (nothing is drawn or hit).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	// Listeners live in a plain List field, so cloning an object copies its wired listeners.
	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; }
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }

		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		Sprite m_OverrideSprite;

		// Reads back the sprite shown: the override if set, else the sprite.
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
			set { m_OverrideSprite = value; }
		}
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		// The target graphic: the Image on the same object.
		public Image image
		{
			get { return GetComponent<Image>(); }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float m_Value;

		// Range 0..1, as a new Slider has.
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition = 1f;
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	// Nothing is drawn, so a raycast never hits anything.
	public class GraphicRaycaster : MonoBehaviour
	{
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}
}
