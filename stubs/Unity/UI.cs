// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// graphics with a colour, text, image, button and toggle with their click lists, and the pointer
// handler interfaces. Nothing is drawn; the host reads the state.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) Call(() => a()); }

		// As Unity: an exception in a listener is logged and the others still run.
		internal static void Call(Action call)
		{
			try { call(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) UnityEvent.Call(() => a(arg0)); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		[SerializeField] Image m_Image;

		/// <summary>The Image the button draws with: the one on its own object unless set.</summary>
		public Image image { get { return m_Image ? m_Image : GetComponent<Image>(); } set { m_Image = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		readonly ButtonClickedEvent clicked = new ButtonClickedEvent();
		/// <summary>The OnClick list; the host presses the button by invoking it.</summary>
		public ButtonClickedEvent onClick { get { return clicked; } }
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		readonly ToggleEvent changed = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		public ToggleEvent onValueChanged { get { return changed; } }

		/// <summary>A change calls the onValueChanged list.</summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; changed.Invoke(value); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}
