// Stand-in for Unity's events, UI and event system, written from what the scripts call: listeners
// run when an event is invoked, a scrollbar invokes onValueChanged when its value is set, and an
// EventTrigger runs its entries of a pointer event's type, as a touch on its button would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) => calls += call;
		public void Invoke(T0 arg0) => calls?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Scrollbar : Component
	{
		float scrollValue;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value {
			get => scrollValue;
			set {
				scrollValue = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerDown, PointerUp }

	public class BaseEventData { }

	public class EventTrigger : Component
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void OnPointerDown(BaseEventData eventData) => Run(EventTriggerType.PointerDown, eventData);
		public void OnPointerUp(BaseEventData eventData) => Run(EventTriggerType.PointerUp, eventData);

		void Run(EventTriggerType eventID, BaseEventData eventData)
		{
			foreach (Entry entry in triggers.FindAll(e => e.eventID == eventID))
				entry.callback.Invoke(eventData);
		}
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	// The scripts only name this namespace in using lines; a namespace reaches another assembly only
	// with a type in it.
	class Placeholder { }
}
