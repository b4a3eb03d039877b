using System;
using System.Collections.Generic;

/// <summary>
/// DONT_REQUIRE_LISTENER lets a broadcast go unheard; REQUIRE_LISTENER makes that an error.
/// </summary>
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}

/// <summary>
/// The table and the checks that every Messenger arity shares. A name keeps one callback signature
/// for as long as it has listeners.
/// </summary>
static public class MessengerInternal {
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	// Sound and the skybox listen in the engine, not here, so most broadcasts go unheard.
	static public MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	static public void OnListenerAdding(string eventType, Delegate listenerBeingAdded) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) {
			eventTable.Add(eventType, null);
		} else if (d != null && d.GetType() != listenerBeingAdded.GetType()) {
			throw new ListenerException(string.Format("Adding a {0} listener to \"{1}\", whose listeners are {2}.", listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
		}
	}

	static public void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved) {
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d)) {
			throw new ListenerException(string.Format("Removing a listener from \"{0}\", which has none.", eventType));
		} else if (d != null && d.GetType() != listenerBeingRemoved.GetType()) {
			throw new ListenerException(string.Format("Removing a {0} listener from \"{1}\", whose listeners are {2}.", listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
		}
	}

	// A name left with no listener is dropped, so another signature may use it again.
	static public void OnListenerRemoved(string eventType) {
		if (eventTable[eventType] == null) {
			eventTable.Remove(eventType);
		}
	}

	static public void OnBroadcasting(string eventType, MessengerMode mode) {
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType)) {
			throw new BroadcastException(string.Format("\"{0}\" was broadcast and nobody listens.", eventType));
		}
	}

	static public BroadcastException CreateBroadcastSignatureException(string eventType) {
		return new BroadcastException(string.Format("\"{0}\" was broadcast with other arguments than its listeners take.", eventType));
	}

	public class BroadcastException : Exception {
		public BroadcastException(string msg) : base(msg) {
		}
	}

	public class ListenerException : Exception {
		public ListenerException(string msg) : base(msg) {
		}
	}
}
