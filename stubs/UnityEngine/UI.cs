// Stands in for the Unity engine: UI text, images and buttons, events, and the event system.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
			{
				call();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : Graphic { }

	public class Outline : MonoBehaviour
	{
		public Color effectColor;
	}

	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color selectedColor;
		public Color pressedColor;
	}

	/// <summary>
	/// Listeners added at run time are not copied by Instantiate.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		[NonSerialized]
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public ColorBlock colors;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3
	}

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		[NonSerialized]
		public List<Entry> triggers = new List<Entry>();
	}

	/// <summary>
	/// The stand-in lays out no UI, so the pointer is never over a UI object; the host delivers
	/// button clicks itself.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current
		{
			get
			{
				foreach (GameObject go in EngineHost.Live())
				{
					EventSystem es = go.GetComponent<EventSystem>();
					if (!(es is null) && es.enabled) { return es; }
				}
				return null;
			}
		}

		public bool IsPointerOverGameObject() { return false; }
	}
}
