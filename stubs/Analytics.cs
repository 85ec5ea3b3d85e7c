// A stand-in for the analytics tracker; not the real thing. Events are written to the log.
using UnityEngine;

public class Analytics {
	private static Analytics tracker = new Analytics();

	public static Analytics getTracker() {
		return tracker;
	}

	public void sendEvent(string category, string action, string label) {
		Debug.Log("Analytics event: " + category + " / " + action + " / " + label);
	}
}
