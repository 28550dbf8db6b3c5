// Stand-in for the plugins' event plumbing: the payload handed to data listeners, and the listener
// bookkeeping behind every addEventListener of the ad banners and the game services.
using System.Collections.Generic;

// What a data listener receives: the event's name and the data it was dispatched with.
public class CEvent {
	public readonly string name;
	public readonly object data;

	public CEvent (string name, object data) {
		this.name = name;
		this.data = data;
	}
}

/// <summary>
/// Listeners by event name; an int id is kept under its decimal text, so id 5 and name "5" are one
/// event. Dispatching calls the plain listeners, then the data ones, in the order they were added.
/// </summary>
public class EventDispatcher : IDispatcher {
	readonly Dictionary<string, List<EventHandlerFunction>> plain = new Dictionary<string, List<EventHandlerFunction>>();
	readonly Dictionary<string, List<DataEventHandlerFunction>> withData = new Dictionary<string, List<DataEventHandlerFunction>>();

	static List<T> listFor<T> (Dictionary<string, List<T>> listeners, string eventName) {
		if (!listeners.TryGetValue(eventName, out List<T> list)) {
			list = new List<T>();
			listeners[eventName] = list;
		}
		return list;
	}

	public void addEventListener (string eventName, EventHandlerFunction handler) { listFor(plain, eventName).Add(handler); }
	public void addEventListener (int eventID, EventHandlerFunction handler) { addEventListener(eventID.ToString(), handler); }
	public void addEventListener (string eventName, DataEventHandlerFunction handler) { listFor(withData, eventName).Add(handler); }
	public void addEventListener (int eventID, DataEventHandlerFunction handler) { addEventListener(eventID.ToString(), handler); }

	public void removeEventListener (string eventName, EventHandlerFunction handler) { listFor(plain, eventName).Remove(handler); }
	public void removeEventListener (int eventID, EventHandlerFunction handler) { removeEventListener(eventID.ToString(), handler); }
	public void removeEventListener (string eventName, DataEventHandlerFunction handler) { listFor(withData, eventName).Remove(handler); }
	public void removeEventListener (int eventID, DataEventHandlerFunction handler) { removeEventListener(eventID.ToString(), handler); }

	public void dispatch (string eventName, object data) {
		// Copies, so a listener may add or remove listeners while the event is told.
		foreach (EventHandlerFunction handler in listFor(plain, eventName).ToArray()) {
			handler();
		}
		foreach (DataEventHandlerFunction handler in listFor(withData, eventName).ToArray()) {
			handler(new CEvent(eventName, data));
		}
	}

	public void dispatch (string eventName) { dispatch(eventName, null); }
	public void dispatch (int eventID) { dispatch(eventID.ToString(), null); }
	public void dispatch (int eventID, object data) { dispatch(eventID.ToString(), data); }
	public void dispatchEvent (string eventName) { dispatch(eventName, null); }
	public void dispatchEvent (string eventName, object data) { dispatch(eventName, data); }
	public void dispatchEvent (int eventID) { dispatch(eventID.ToString(), null); }
	public void dispatchEvent (int eventID, object data) { dispatch(eventID.ToString(), data); }

	public void clearEvents () {
		plain.Clear();
		withData.Clear();
	}
}
